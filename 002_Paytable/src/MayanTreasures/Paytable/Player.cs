#pragma warning disable 1591

namespace MayanTreasures.Paytable
{
    /// <summary>
    /// The player a score or a leaderboard row belongs to. CardNumber identifies the player.
    /// </summary>
    public class Player {

        private string CardNumberField;

        private string CasinoCodeField;

        private string ClubStatusField;

        private string NameField;

        private string NickNameField;

        /// <summary>
        /// Nothing here makes CardNumber unique or non-empty; whatever relies on it to identify the
        /// player has to see to that.
        /// </summary>
        public string CardNumber {
            get {
                return this.CardNumberField;
            }
            set {
                this.CardNumberField = value;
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

        public string ClubStatus {
            get {
                return this.ClubStatusField;
            }
            set {
                this.ClubStatusField = value;
            }
        }

        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }

        public string NickName {
            get {
                return this.NickNameField;
            }
            set {
                this.NickNameField = value;
            }
        }
    }
}
