#pragma warning disable 1591

namespace MayanTreasures.Paytable
{
    public class GameRegistrationRequest {

        private string DeviceIdField;

        private string CasinoCodeField;

        private string GameCodeField;

        /// <summary>
        /// CommunicationType and Port are ints, so an unset value reads as 0. Nothing here limits
        /// Port to a valid port range or checks CommunicationType against a set of codes.
        /// </summary>
        private int CommunicationTypeField;

        private string ClientAddressField;

        private int PortField;

        private string BNGIPField;

        public string DeviceId {
            get {
                return this.DeviceIdField;
            }
            set {
                this.DeviceIdField = value;
            }
        }

        public string CasinoCode {
            get {
                return this.CasinoCodeField;
            }
            set {
                this.CasinoCodeField = value;
            }
        }

        public string GameCode {
            get {
                return this.GameCodeField;
            }
            set {
                this.GameCodeField = value;
            }
        }

        public int CommunicationType {
            get {
                return this.CommunicationTypeField;
            }
            set {
                this.CommunicationTypeField = value;
            }
        }

        public string ClientAddress {
            get {
                return this.ClientAddressField;
            }
            set {
                this.ClientAddressField = value;
            }
        }

        public int Port {
            get {
                return this.PortField;
            }
            set {
                this.PortField = value;
            }
        }

        public string BNGIP {
            get {
                return this.BNGIPField;
            }
            set {
                this.BNGIPField = value;
            }
        }
    }

    public class GameRegistrationResponse {

        /// <summary>
        /// This is the response's only content, and this file gives no meaning to particular codes.
        /// </summary>
        private int ResultCodeField;

        public int ResultCode {
            get {
                return this.ResultCodeField;
            }
            set {
                this.ResultCodeField = value;
            }
        }
    }
}
