/*
 * Gives scripts read and write access to one host IClassificationResult, holding a Bayes score,
 * its percentage and type name alongside Score, Score2 and a TypeName; each property delegates to
 * the host object.
 */
using CECommon.Interfaces;

namespace RenroRex
{
    public class SCClassificationResult
    {
        #region constructors
        public SCClassificationResult()
        {
        }

        /// <summary>
        /// An argument that is not an IClassificationResult leaves ClassificationResult null, as
        /// does the parameterless constructor, and every property then throws
        /// NullReferenceException on access.
        /// </summary>
        public SCClassificationResult(object o)
        {
            ClassificationResult = o as IClassificationResult;
        }
        #endregion constructors

        internal IClassificationResult ClassificationResult;

        /// <summary>
        /// BayesScore is kept as a string, separate from the decimal BayesScorePercentage; the
        /// wrapper does not convert between the two or keep them in step.
        /// </summary>
        public string BayesScore
        {
            get
            {
                return ClassificationResult.BayesScore;
            }

            set
            {
                ClassificationResult.BayesScore = value;
            }
        }

        public decimal BayesScorePercentage
        {
            get
            {
                return ClassificationResult.BayesScorePercentage;
            }

            set
            {
                ClassificationResult.BayesScorePercentage = value;
            }
        }

        public string BayesTypeName
        {
            get
            {
                return ClassificationResult.BayesTypeName;
            }

            set
            {
                ClassificationResult.BayesTypeName = value;
            }
        }

        /// <summary>
        /// Score and Score2 are two independent integer values passed through unchanged.
        /// </summary>
        public int Score
        {
            get
            {
                return ClassificationResult.Score;
            }

            set
            {
                ClassificationResult.Score = value;
            }
        }

        public int Score2
        {
            get
            {
                return ClassificationResult.Score2;
            }

            set
            {
                ClassificationResult.Score2 = value;
            }
        }

        public string TypeName
        {
            get
            {
                return ClassificationResult.TypeName;
            }

            set
            {
                ClassificationResult.TypeName = value;
            }
        }
    }
}
