/*
 * Carries the end of one diagnosis group: whether it passed, and the group index that
 * OnCompletedRaise was given, so a listener can mark that group.
 */
namespace DiagnosisEasyMailTool {
    internal class DiagnosisCompletedEventArgs : System.EventArgs {
        private readonly bool mSuccessful;
        private readonly int mGroupIndex;

        public DiagnosisCompletedEventArgs(bool successful, int groupIndex) {
            mSuccessful = successful;
            mGroupIndex = groupIndex;
        }

        public bool Successful {
            get { return mSuccessful; }
        }

        public int GroupIndex {
            get { return mGroupIndex; }
        }
    }
}
