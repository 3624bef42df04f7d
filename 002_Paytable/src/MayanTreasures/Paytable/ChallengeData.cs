#pragma warning disable 1591

namespace MayanTreasures.Paytable
{
    /// <summary>
    /// Request parameters for a challenge query. All five values are strings and stay null until
    /// set. The public property names begin in lower case while the backing fields begin in upper
    /// case, so anything that binds by property name sees the lower-case forms.
    /// </summary>
    public class GetRunningChallenges {

        private string CasinoCodeField;

        private string GameCodeField;

        private string AssetIDField;

        private string CardNumberField;

        private string ClubStatusField;

        public string casinoCode {
            get {
                return this.CasinoCodeField;
            }
            set {
                this.CasinoCodeField = value;
            }
        }

        public string gameCode {
            get {
                return this.GameCodeField;
            }
            set {
                this.GameCodeField = value;
            }
        }

        public string assetId {
            get {
                return this.AssetIDField;
            }
            set {
                this.AssetIDField = value;
            }
        }

        public string cardNumber {
            get {
                return this.CardNumberField;
            }
            set {
                this.CardNumberField = value;
            }
        }

        public string clubStatus {
            get {
                return this.ClubStatusField;
            }
            set {
                this.ClubStatusField = value;
            }
        }
    }
    
    /// <summary>
    /// Request parameters for a leaderboard query. challengeId and instanceId are ints, so an unset
    /// one reads as 0 rather than as absent.
    /// </summary>
    public class GetLeaderBoard {

        private int challengeIdField;

        private int instanceIdField;

        private string CasinoCodeField;

        public int challengeId {
            get {
                return this.challengeIdField;
            }
            set {
                this.challengeIdField = value;
            }
        }

        public int instanceId {
            get {
                return this.instanceIdField;
            }
            set {
                this.instanceIdField = value;
            }
        }

        public string casinoCode {
            get {
                return this.CasinoCodeField;
            }
            set {
                this.CasinoCodeField = value;
            }
        }
    }

    /// <summary>
    /// The challenge a leaderboard belongs to: how many rows it holds at most, and how many it
    /// holds now.
    /// </summary>
    public class ChallengeData {

        private int MaxLeaderCountField;

        /// <summary>
        /// Nothing in these classes ties ActualLeaderCount to MaxLeaderCount or to the length of
        /// LeaderBoard's arrays; each value is set on its own.
        /// </summary>
        private int ActualLeaderCountField;

        public int MaxLeaderCount {
            get {
                return this.MaxLeaderCountField;
            }
            set {
                this.MaxLeaderCountField = value;
            }
        }

        public int ActualLeaderCount {
            get {
                return this.ActualLeaderCountField;
            }
            set {
                this.ActualLeaderCountField = value;
            }
        }
    }
}
