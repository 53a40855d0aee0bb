/*
 * ScriptableObject asset that maps user names to title prefixes through a serialized list searched
 * by exact name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Telrorex
{
    public class UserNameToPrefix : ScriptableObject
    {
        [System.Serializable]
        public class datum_t
        {
            public string m_userName;
            public string m_prefix;
        }

        // ユーザ名と称号を紐付け
        public List<datum_t> m_data;

        // ユーザ名に対応する称号を返す
        // ~> "" : なし
        public string GetPrefix(string in_userName)
        {
            string prefix = string.Empty;

            if (m_data != null)
            {
                // Exact, case-sensitive match; with duplicate names the first entry wins, and a
                // missing name or null list returns an empty string.
                int index = m_data.FindIndex((datum_t datum) => datum.m_userName == in_userName);
                if (index >= 0)
                {
                    prefix = m_data[index].m_prefix;
                }
            }

            return prefix;
        }
    }
}
