namespace DiagnosisEasyMailTool {
    internal class DiagnosisStartEventArgs : System.EventArgs {
        private readonly int mMax;
        private readonly string mInformation;

        /// <summary>
        /// A group starts: its text and the progress bar's maximum.
        /// </summary>
        public DiagnosisStartEventArgs(int max, string information) {
            mMax = max;
            mInformation = information;
        }

        public int Max {
            get { return mMax; }
        }

        public string Information {
            get { return mInformation; }
        }
    }
}
