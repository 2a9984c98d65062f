/*
 * Defines database value kinds as named integer codes. Each member has an explicit number, so the
 * stored or exchanged values do not depend on declaration order.
 */
using System;

namespace TELNERIX.MCS.Entity
{
    public enum ODbType
    {
        AnsiString = 0,
        AnsiStringFixedLength = 1,
        Binary = 2,
        Boolean = 3,
        Byte = 4,
        Currency = 5,
        Date = 6,
        DateTime = 7,
        Decimal = 10,
        Double = 11,
        Guid = 12,
        Int16 = 13,
        Int32 = 14,
        Int64 = 15,
        Object = 16,
        SByte = 17,
        Single = 18,
        String = 19,
        StringFixedLength = 20,
        Time = 21,
        UInt16 = 22,
        UInt32 = 23,
        UInt64 = 24,
        VarNumeric = 25,
        /// <summary>
        /// DateTime2 and DateTimeOffset are declared last but take 8 and 9, filling the gap between
        /// DateTime (7) and Decimal (10).
        /// </summary>
        DateTime2 = 8,
        DateTimeOffset = 9,
        Xml = 26
    }
}
