// Stand-in for the licence web service that the activation wizard (003) asks. The real server
// cannot be reached here, so this one always refuses, whatever the serial.
namespace ZenmeNex.EasyLinkMail.Active.ActiveService {
    public class Service {
        /// <summary>1: the serial is not valid.</summary>
        public int CheckSerialNo(string serialNo, string macAddress, int version, string edition) {
            return 1;
        }

        public bool Registration(string serialNo, string firstName, string lastName, string organization,
            string address1, string address2, string telephone, string email, string url, string city,
            string state, string zip, string country, string comment, string macAddress, int version, string edition) {
            return false;
        }

        public bool ActiveSerialNo(string serialNo, string macAddress, int version, string edition) {
            return false;
        }

        public string GetERMGoogleAppURL(string serialNo) {
            return "";
        }
    }
}
