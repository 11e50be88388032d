namespace DiagnosisEasyMailTool {
    internal class DiagnosisProgressEventArgs : System.EventArgs {
        private readonly int mGroupIndex;
        private readonly string mInfomation;
        private readonly int mValue;

        /// <summary>
        /// Arguments are group, value, then text. Callers pass empty text when a step passed.
        /// </summary>
        public DiagnosisProgressEventArgs(int groupIndex,int value,string infomation) {
            mGroupIndex = groupIndex;
            mInfomation = infomation;
            mValue = value;
        }

        public int GroupIndex {
            get { return mGroupIndex; }
        }

        public int Value {
            get { return mValue; }
        }

        public string Inofmation {
            get { return mInfomation; }
        }
    }
}
