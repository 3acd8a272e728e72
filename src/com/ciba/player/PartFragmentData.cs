/*
 * Persists the player's fragment count per fragment type in a save file named PartFragment, and
 * starts from an empty set when no file exists. Add and Cost change counts and, by default, save
 * at once. Passing save as false lets callers batch several changes and call Save afterwards.
 */
using System.Xml.Serialization;
using com.ciba.utility;

namespace com.ciba.player
{
    [XmlRoot("PartFragment")]
    public class PartFragmentData : CibaXmlDictionary_PartFragmentType
    {
        const string filename = "PartFragment";

        public PartFragmentData()
        {
        }

        public static PartFragmentData Load()
        {
            if (!CibaXmlFile.ExistsInSavePath(filename))
                return new PartFragmentData();
            else
                return CibaXmlSerialize.LoadFromSavePath<PartFragmentData>(filename);
        }

        public void Save()
        {
            CibaXmlSerialize.SaveToSavePath(this, filename);
        }

        /// <summary>
        /// Partの追加
        /// </summary>
        public void Add(PartFragmentType sub, int count, bool save = true)
        {
            // An existing type has its count increased, for example 3 plus 2 gives 5; a new type
            // gets its own entry through the base dictionary's Add.
            if (this.ContainsKey(sub))
            {
                this[sub] += count;
            }
            else
            {
                base.Add(sub, count);
            }

            if (save)
            {
                Save();
            }

        }

        /// <summary>
        /// データの取得
        /// </summary>
        public int Get(PartFragmentType sub)
        {
            // A type that was never added reports 0 instead of throwing.
            if (this.ContainsKey(sub))
            {
                return this[sub];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Fragmentのコスト支払い
        /// </summary>
        public bool Cost(PartFragmentType sub, int count, bool save = true)
        {
            // Fails without changing anything when the type is absent or holds fewer than count;
            // holding 5, Cost 3 leaves 2 and returns true, while Cost 6 returns false.
            if (this.ContainsKey(sub) && this[sub] >= count)
            {
                this[sub] -= count;
                if (save)
                {
                    Save();
                }
                return true;
            }

            return false;
        }

    }
}
