/*
 * Exposes one host ICharacter, a recognised word with its box, confidences and flags, to scripts;
 * each property reads and writes through to the host object. The static helpers convert whole
 * lists between host objects and wrappers in either direction, so scripts can work on SCCharacter
 * lists and hand host lists back.
 */
using CECommon.Interfaces;
using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// Holds information about one word extracted on the document.
    /// </summary>
    public class SCCharacter
    {
        /// <summary>
        /// Leaves Character null; it must be assigned before any property is used, or each access
        /// throws NullReferenceException.
        /// </summary>
        public SCCharacter()
        {
        }

        public SCCharacter(object o)
        {
            // An argument that is not an ICharacter leaves Character null, with the same effect as
            // the parameterless constructor.
            Character = o as ICharacter;
        }

        internal ICharacter Character;


        public bool IsAdded
        {
            get
            {
                return Character.IsAdded;
            }

            set
            {
                Character.IsAdded = value;
            }
        }


        public int CharacterConfidence
        {
            get
            {
                return Character.CharacterConfidence;
            }

            set
            {
                Character.CharacterConfidence = value;
            }
        }

        public int Left
        {
            get
            {
                return Character.Left;
            }

            set
            {
                Character.Left = value;
            }
        }

        public int Top
        {
            get
            {
                return Character.Top;
            }

            set
            {
                Character.Top = value;
            }
        }

        public int Right
        {
            get
            {
                return Character.Right;
            }

            set
            {
                Character.Right = value;
            }
        }

        public int Bottom
        {
            get
            {
                return Character.Bottom;
            }

            set
            {
                Character.Bottom = value;
            }
        }

        /// <summary>
        /// This wrapper passes Width and Height through on their own and recomputes nothing from
        /// Left, Right, Top or Bottom when any of them is set.
        /// </summary>
        public int Width
        {
            get
            {
                return Character.Width;
            }

            set
            {
                Character.Width = value;
            }
        }

        public int Height
        {
            get
            {
                return Character.Height;
            }

            set
            {
                Character.Height = value;
            }
        }

        public int WordConfidence
        {
            get
            {
                return Character.WordConfidence;
            }

            set
            {
                Character.WordConfidence = value;
            }
        }

        public int BaseLine
        {
            get
            {
                return Character.BaseLine;
            }

            set
            {
                Character.BaseLine = value;
            }
        }

        public int HandPrintProbability
        {
            get
            {
                return Character.HandPrintProbability;
            }

            set
            {
                Character.HandPrintProbability = value;
            }
        }

        public int ExtractionPropertyId
        {
            get
            {
                return Character.ExtractionPropertyId;
            }

            set
            {
                Character.ExtractionPropertyId = value;
            }
        }

        /// <summary>
        /// Builds one new wrapper per item, in order, each sharing its host object, so a change
        /// made through a returned wrapper reaches that host item. An empty list gives an empty
        /// list.
        /// </summary>
        public static List<SCCharacter> GetCharacterList(List<ICharacter> list)
        {
            List<SCCharacter> scList = new List<SCCharacter>();
            foreach (var item in list)
            {
                scList.Add(new SCCharacter(item));
            }
            return scList;
        }
        /// <summary>
        /// Reverse of GetCharacterList: returns each wrapper's Character in order without checking
        /// it, so a wrapper built with the parameterless constructor adds a null entry.
        /// </summary>
        public static List<ICharacter> GetCharacterIList(List<SCCharacter> list)
        {
            List<ICharacter> iList = new List<ICharacter>();
            foreach (var item in list)
            {
                iList.Add(item.Character);
            }
            return iList;
        }
    }
}
