/*
 * Holds one family badge's sprite location, parsed from a row of id, atlas path, atlas name and
 * sprite name. The fields are serialized privately and exposed only through read-only properties.
 */
using System;
using UnityEngine;

namespace EVDEFEN.Data
{
    [Serializable]
    public sealed class FamilySysBadgeData : LocalDataBase
    {
        [SerializeField]
        private string m_atlasPath;
        [SerializeField]
        private string m_spriteName;
        [SerializeField]
        private string m_atlasName;

        public string AtlasPath
        {
            get { return m_atlasPath; }
        }

        public string AtlasName
        {
            get { return m_atlasName; }
        }

        public string SpriteName
        {
            get { return m_spriteName; }
        }

        public override void initWithStr(string strData, char splitChar = ',')
        {
            //id m_atlasPath m_atlasName m_spriteName
            string[] strings = strData.Split(splitChar);
            // The row order puts atlas name before sprite name. A row with fewer than four fields
            // throws.
            id = getInt(strings[0]);
            m_atlasPath = strings[1];
            m_atlasName = strings[2];
            m_spriteName = strings[3];
        }
    }
}
