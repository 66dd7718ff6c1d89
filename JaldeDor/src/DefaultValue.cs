/*
 * Maps display names to database types. "Local" and "SQLCompact" both map to SQLCompact, and
 * "Server" and "MySQL" both map to MySQL, so either spelling gives the same type.
 */
using System.Collections.Generic;

namespace JaldeDor
{
    public static class DefaultValue
    {
        public static Dictionary<string, DatabaseTypeEnum> DBType { get; } = new Dictionary<string, DatabaseTypeEnum>
        {
            { "None", DatabaseTypeEnum.None },
            { "Local", DatabaseTypeEnum.SQLCompact },
            { "SQLCompact", DatabaseTypeEnum.SQLCompact },
            { "Server", DatabaseTypeEnum.MySQL },
            { "MySQL", DatabaseTypeEnum.MySQL },
            { "Access", DatabaseTypeEnum.Access }
        };
    }
}
