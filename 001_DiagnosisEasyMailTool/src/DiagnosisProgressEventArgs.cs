/*
 * Immutable event data for diagnosis progress. The constructor stores a group index, a step value
 * and an information text, and the read-only properties return them exactly as they were given.
 */
namespace DiagnosisEasyMailTool {
    internal class DiagnosisProgressEventArgs : System.EventArgs {
        private readonly int mGroupIndex;
        private readonly string mInformation;
        private readonly int mValue;

        public DiagnosisProgressEventArgs(int groupIndex,int value,string information) {
            mGroupIndex = groupIndex;
            mInformation = information;
            mValue = value;
        }

        public int GroupIndex {
            get { return mGroupIndex; }
        }

        public int Value {
            get { return mValue; }
        }

        public string Information {
            get { return mInformation; }
        }
    }
}
