/*
 * String constants naming report tables and entity kinds, each with its Chinese label; all except
 * ProduceValues and Handle match table names in the default SQL script.
 */
namespace TELNERIX.MCS.REPORT.UI.Entity
{
    public static class Constant
    {
        public const string Cabinet = "Cabinet";//柜体
        public const string Panel = "Panel";//板件
        public const string Edge = "Edge";//封边
        public const string ProduceValues = "ProduceValues";//扩展字段
        public const string Handle = "Handle";//小五金
        public const string Metal = "Metal";//五金
        public const string Hardware = "Hardware";//层级五金
        public const string Sliding = "Sliding";//趟门
        public const string SlidingDoor = "SlidingDoor";//趟门门扇
        public const string SlidingDoorPart = "SlidingDoorPart";//趟门门扇部件
        public const string BaseLine = "BaseLine";//线条
    }
}
