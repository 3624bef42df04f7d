/*
 * Shapes for a leaderboard reply. LeaderBoardResponse wraps a result code, a description and one
 * LeaderBoard, which in turn holds its ChallengeData header plus separate arrays of individual and
 * team entries. AdditionalData is a free-form string key/value pair that SubmitScoreRequest
 * carries as an array. Every class stores its values in private fields behind plain get/set
 * properties and computes nothing, so ordering, ranks and counts come entirely from whoever fills
 * them in.
 */
#pragma warning disable 1591

namespace MayanTreasures.Paytable
{
    /// <summary>
    /// One key/value pair with neither string checked. An array of these can hold repeated keys,
    /// because nothing here enforces uniqueness.
    /// </summary>
    public class AdditionalData {

        private string KeyField;

        private string ValueField;

        public string Key {
            get {
                return this.KeyField;
            }
            set {
                this.KeyField = value;
            }
        }

        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }

    /// <summary>
    /// ResultCode and ResponseDescription sit beside the LeaderBoard, so a reply can carry a status
    /// while LeaderBoard is left null.
    /// </summary>
    public class LeaderBoardResponse {

        private int ResultCodeField;

        private string ResponseDescriptionField;

        private LeaderBoard LeaderBoardField;

        public int ResultCode {
            get {
                return this.ResultCodeField;
            }
            set {
                this.ResultCodeField = value;
            }
        }

        public string ResponseDescription {
            get {
                return this.ResponseDescriptionField;
            }
            set {
                this.ResponseDescriptionField = value;
            }
        }

        public LeaderBoard LeaderBoard {
            get {
                return this.LeaderBoardField;
            }
            set {
                this.LeaderBoardField = value;
            }
        }
    }

    /// <summary>
    /// Both arrays are null until assigned and are independent of each other. Their lengths are not
    /// checked against Challenge.MaxLeaderCount or Challenge.ActualLeaderCount.
    /// </summary>
    public class LeaderBoard {

        private ChallengeData ChallengeField;

        private IndividualLeader[] IndividualLeadersField;

        private TeamLeader[] TeamLeadersField;

        public ChallengeData Challenge {
            get {
                return this.ChallengeField;
            }
            set {
                this.ChallengeField = value;
            }
        }

        public IndividualLeader[] IndividualLeaders {
            get {
                return this.IndividualLeadersField;
            }
            set {
                this.IndividualLeadersField = value;
            }
        }

        public TeamLeader[] TeamLeaders {
            get {
                return this.TeamLeadersField;
            }
            set {
                this.TeamLeadersField = value;
            }
        }
    }

    /// <summary>
    /// One player's row. Rank is stored as given rather than derived from Score, so two rows can
    /// share a rank or be out of score order. CasinoCode and AssetId are per-row strings kept
    /// alongside the Player object.
    /// </summary>
    public class IndividualLeader {

        private Player PlayerField;

        private int RankField;

        private int ScoreField;

        private string CasinoCodeField;

        private string AssetIdField;

        public Player Player {
            get {
                return this.PlayerField;
            }
            set {
                this.PlayerField = value;
            }
        }

        public int Rank {
            get {
                return this.RankField;
            }
            set {
                this.RankField = value;
            }
        }

        public int Score {
            get {
                return this.ScoreField;
            }
            set {
                this.ScoreField = value;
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

        public string AssetId {
            get {
                return this.AssetIdField;
            }
            set {
                this.AssetIdField = value;
            }
        }
    }

    /// <summary>
    /// A team's row, identified by TeamName only. As with IndividualLeader, Rank and Score are
    /// independent stored ints.
    /// </summary>
    public class TeamLeader {

        private string TeamNameField;

        private int ScoreField;

        private int RankField;

        public string TeamName {
            get {
                return this.TeamNameField;
            }
            set {
                this.TeamNameField = value;
            }
        }

        public int Score {
            get {
                return this.ScoreField;
            }
            set {
                this.ScoreField = value;
            }
        }

        public int Rank {
            get {
                return this.RankField;
            }
            set {
                this.RankField = value;
            }
        }
    }
}
