namespace DiagnosisEasyMailTool {
    internal class DiagnosisStartEventArgs : System.EventArgs {
        private readonly int mMax;
        private readonly string mInfomation;

        /// <summary>
        /// A group starts: its text and the progress bar's maximum.
        /// </summary>
        public DiagnosisStartEventArgs(int max, string infomation) {
            mMax = max;
            mInfomation = infomation;
        }

        public int Max {
            get { return mMax; }
        }

        public string Inofmation {
            get { return mInfomation; }
        }
    }
}
