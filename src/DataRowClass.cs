/*
 * Wraps a single DataRow, which subclasses reach through drow and callers through Row.
 */
using System.Data;

namespace MiviVik
{
    public class DataRowClass
    {
        protected DataRow drow;

        public DataRowClass(DataRow Row)
        {
            drow = Row;
        }

        public DataRow Row
        {
            get { return drow; }
            set { drow = value; }
        }
    }
}
