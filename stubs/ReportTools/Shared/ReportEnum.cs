// Stand-in for the ReportTools library: the alignment values that the report columns and cells take.
namespace ReportTools.Shared
{
    public class ReportEnum
    {
        /// <summary>How a header or cell text sits in its column; NotSet falls back to the column's or to Left.</summary>
        public enum Align
        {
            Left,
            Right,
            Center,
            NotSet
        }
    }
}
