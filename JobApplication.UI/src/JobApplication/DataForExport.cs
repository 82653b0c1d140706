/*
 * Holds a table, a filter, a sort order and a column list, and hands out the table's records one
 * page at a time for writing an export. Each GetRows call fetches the page at the current index
 * and then advances it, so repeated calls walk through the result in order. The where clause's
 * RunQuery flag decides whether any fetch happens. The IsString and IncludeInExport helpers sort
 * columns by type, and their ExcelColumn overloads defer to the wrapped column.
 */
using System;
using BaseClasses.Data;
using System.Collections;
using System.Web;


namespace JobApplication
{
	/// <summary>
	/// This data reader class provides the records, a page at a time,
	/// and the columns used to write the Excel document.
	/// </summary>
	internal class DataForExport
	{
		public ArrayList ColumnList = new ArrayList();
        public BaseTable _tbl;
        public WhereClause _wc;
        public OrderBy _orderby;
        /// <summary>
        /// Starts at zero and only GetRows advances it, so nothing in this class rewinds an
        /// instance to its first page.
        /// </summary>
        int pageIndex;

        public BaseTable DBTable
        {
            get
            {
                return _tbl;
            }
            set
            {
                _tbl = value;
            }
        }

        public WhereClause SelectWhereClause
        {
            get
            {
                return _wc;
            }
            set
            {
                _wc = value;
            }
        }

        public OrderBy SelectOrderBy
        {
            get
            {
                return _orderby;
            }
            set
            {
                _orderby = value;
            }
        }

        public string Title
        {
            get
            {
                // Falls back to "Unnamed" when the table has no definition, but DBTable itself
                // must be set.
                if (DBTable.TableDefinition == null) return "Unnamed";
                return DBTable.TableDefinition.Name;
            }
        }

        public ArrayList GetRows(int pageSize)
        {
            int rowCount = 0;
            ArrayList recordList = null;
            // When RunQuery is false this returns null and leaves pageIndex unchanged. With
            // pageSize 100, the first call reads page 0 and the second reads page 1. The total row
            // count written to rowCount is discarded.
            if (SelectWhereClause.RunQuery)
            {
                recordList = DBTable.GetRecordList(
                    SelectWhereClause.GetFilter(),
                    SelectOrderBy,
                    pageIndex,
                    pageSize,
                    out rowCount);
                pageIndex++;
            }
            return recordList;
        }

		#region Constructor
		public DataForExport(BaseTable tbl, WhereClause wc, OrderBy orderBy, BaseColumn[] columns)
		{
			this.DBTable = tbl;
			this.SelectWhereClause = wc;
			this.SelectOrderBy = orderBy;
			// A null array leaves ColumnList empty rather than failing.
			if (columns != null)
			{
				ColumnList.AddRange(columns);
			}
		}
		#endregion

		public bool IsString(BaseColumn col)
		{
			if (col == null) return false;
			// Boolean, Currency, Double, FileImage and FileLink count as non-string, every other
			// column type counts as string, and a null column gives false.
			switch (col.ColumnType)
			{
				case BaseColumn.ColumnTypes.Boolean:
				case BaseColumn.ColumnTypes.Currency:
				case BaseColumn.ColumnTypes.Double:
				case BaseColumn.ColumnTypes.FileImage:
				case BaseColumn.ColumnTypes.FileLink:
					return false;
			}
			return true;
		}

		public bool IsString(ExcelColumn col)
		{
			if (col == null) return false;
			return IsString(col.DisplayColumn);
		}


		public bool IncludeInExport(BaseColumn col)
		{
			if (col == null)
				return false;

			// File image and file link columns are left out of exports, as are null columns.
			if ((col.ColumnType == BaseColumn.ColumnTypes.FileImage) || (col.ColumnType == BaseColumn.ColumnTypes.FileLink))
				return false;

			return true;
		}


		public bool IncludeInExport(ExcelColumn col)
		{
			if (col == null)
				return false;

			return IncludeInExport(col.DisplayColumn);
		}
	} // DataForExport
}
