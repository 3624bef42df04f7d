#pragma warning disable 1591

namespace MayanTreasures.Paytable
{
    using System;
    
    public class SubmitScoreRequest {

        private int ChallengeTemplateIdField;

        private int ChallengeInstanceIdField;

        private Player PlayerField;

        /// <summary>
        /// Score is an int with no range check, so zero or negative values are stored as given.
        /// </summary>
        private int ScoreField;

        private string CasinoCodeField;

        private string AssetIdField;

        /// <summary>
        /// Both times are nullable, so an unset time stays null rather than defaulting to
        /// DateTime.MinValue as a plain DateTime field would.
        /// </summary>
        private System.Nullable<System.DateTime> GameStartTimeField;

        private System.Nullable<System.DateTime> GameEndTimeField;

        /// <summary>
        /// An array of AdditionalData pairs from LeaderBoard.cs. It is null until assigned and is
        /// not checked for repeated keys.
        /// </summary>
        private AdditionalData[] AdditionalDataField;

        /// <summary>
        /// TransactionId also appears on SubmitScoreResponse, and nothing in these classes copies
        /// one into the other.
        /// </summary>
        private string TransactionIdField;

        /// <summary>
        /// CurrentTrialCount defaults to 0 when not set, and nothing here compares it with any
        /// limit.
        /// </summary>
        private int CurrentTrialCountField;

        public int ChallengeTemplateId {
            get {
                return this.ChallengeTemplateIdField;
            }
            set {
                this.ChallengeTemplateIdField = value;
            }
        }

        public int ChallengeInstanceId {
            get {
                return this.ChallengeInstanceIdField;
            }
            set {
                this.ChallengeInstanceIdField = value;
            }
        }

        public Player Player {
            get {
                return this.PlayerField;
            }
            set {
                this.PlayerField = value;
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

        public System.Nullable<System.DateTime> GameStartTime {
            get {
                return this.GameStartTimeField;
            }
            set {
                this.GameStartTimeField = value;
            }
        }

        public System.Nullable<System.DateTime> GameEndTime {
            get {
                return this.GameEndTimeField;
            }
            set {
                this.GameEndTimeField = value;
            }
        }

        public AdditionalData[] AdditionalData {
            get {
                return this.AdditionalDataField;
            }
            set {
                this.AdditionalDataField = value;
            }
        }

        public string TransactionId {
            get {
                return this.TransactionIdField;
            }
            set {
                this.TransactionIdField = value;
            }
        }

        public int CurrentTrialCount {
            get {
                return this.CurrentTrialCountField;
            }
            set {
                this.CurrentTrialCountField = value;
            }
        }
    }

    /// <summary>
    /// Reply to a score submission. ResultCode (an int) and Status (a string) are separate fields,
    /// and this file assigns meaning to neither.
    /// </summary>
    public class SubmitScoreResponse {

        private int ResultCodeField;

        private string ResponseDescriptionField;

        /// <summary>
        /// This is an int, so a reply that leaves it unset reads as rank 0.
        /// </summary>
        private int CurrentRankInLeaderboardField;

        private string TransactionIdField;

        private string StatusField;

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

        public int CurrentRankInLeaderboard {
            get {
                return this.CurrentRankInLeaderboardField;
            }
            set {
                this.CurrentRankInLeaderboardField = value;
            }
        }

        public string TransactionId {
            get {
                return this.TransactionIdField;
            }
            set {
                this.TransactionIdField = value;
            }
        }

        public string Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
    }
}
