/*
 * Attribute that tags a target with one ClientType, kept in a readonly public field; the enum's
 * values run from 0 to 2.
 */
using System;

namespace Evvetia.Common.Entitis
{
    public class TechnologyTypeAttribute : Attribute
    {
        public readonly ClientType Type;

        public TechnologyTypeAttribute(ClientType type)
        {
            Type = type;
        }

        public enum ClientType
        {
            EGE = 0,

            OGE_Msk = 1,

            Omega = 2
        }
    }
}
