using System;
using System.Data;
using System.Collections;
using System.Reflection;

using BaseClasses;
using BaseClasses.Data;

using JobApplication.Data;

namespace JobApplication.Business
{
	#region "PositionsTable base table class"

	/// <summary>
	/// 	The BasePositionsTable type Create View methods, and Read, Update, Delete (RUD) methods.
	///		The Create View methods return a PositionsRecord object that is a view of the data with only certain columns included.
	///		The access methods operate a PositionsRecord object that represents one
	///		row of the Positions Table. It has Column objects, one for each column of the Positions.
	///		Note that there are more specific classes derived from each of the Column base types.
	///		For example, the DecimalColumn type is a column in a table that represents a decimal data type and it has
	///		methods appropriate for a decimal value such as SetPrecision() and ClearRange().
	/// </summary>
	[Serializable()]
	public class BasePositionsTable : PrimaryKeyTable			
	{
		#region "Member variables"

		/// <summary>
		/// Read once per instance from the generated definition; Initialize parses this XML to
		/// build the columns.
		/// </summary>
		private readonly string TableDefinitionString = PositionsDefinition.GetXMLString();
		#endregion

		#region "Constructors / Initialization"

		protected BasePositionsTable() : base()
		{
			Initialize();
		}

		/// <summary>
		/// Order matters: the definition must exist before the adapter metadata is attached and
		/// before the column properties are used, since those index into ColumnList.
		/// </summary>
		protected virtual void Initialize()
		{
			XmlTableDefinition tabDef  = new XmlTableDefinition(TableDefinitionString);
			this.TableDefinition = new TableDefinition();
			// The assembly-qualified names let the data layer build the table and record types by
			// reflection, so they must match the real namespace and class names.
			this.TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName("JobApplication.Business", "JobApplication.Business.PositionsTable");
					tabDef.InitializeTableDefinition(this.TableDefinition);

			// set up the connection
			this.ConnectionName = tabDef.GetConnectionName();

			// set the record class for this table
			this.RecordClassName = System.Reflection.Assembly.CreateQualifiedName("JobApplication.Business", "JobApplication.Business.PositionsRecord");
			this.ApplicationName = "JobApplication";

			// The SQL adapter takes the same connection name as the table so that reads and writes
			// go to one database.
			this.DataAdapter = new PositionsSqlTable();
			((PositionsSqlTable)this.DataAdapter).ConnectionName = this.ConnectionName;
			this.TableDefinition.AdapterMetaData = this.DataAdapter.AdapterMetaData;

			// Code names are what GetColumn and the unique-name lookups match on; renaming them
			// breaks callers that ask by name.
			this.ID0Column.CodeName = "ID0";
			this.TitleColumn.CodeName = "Title";
		}
		#endregion

		#region "Public properties"
		#region "Columns"

		public NumberColumn ID0Column
		{
			get
			{
				// Column order is fixed by the XML definition: index 0 is ID0 and index 1 is
				// Title; reordering the definition changes what these casts return.
				return (NumberColumn)this.TableDefinition.ColumnList[0];
			}
		}
	
		/// <summary>
		/// The static shortcuts always resolve through the singleton, so they return the same
		/// column objects as the instance properties.
		/// </summary>
		public static NumberColumn ID0
		{
			get
			{
				return PositionsTable.Instance.ID0Column;
			}
		}

		public StringColumn TitleColumn
		{
			get
			{
				return (StringColumn)this.TableDefinition.ColumnList[1];
			}
		}
	
		public static StringColumn Title
		{
			get
			{
				return PositionsTable.Instance.TitleColumn;
			}
		}
		#endregion
		#endregion


		#region "Read-access methods"

		/// <summary>
		/// 	The GetRecords method returns an array of PositionsRecord objects that meet the search criteria. 
		///		The search is passed as a string and will be inserted into the WHERE clause that is SQL query
		///		run against the database. For example, you might pass in:
		///			Column1 = 'value' AND Column2 = 5
		///		The records will be returned in the order of the primary key(s) unless you use the override
		///		of this method that takes a OrderBy parameter.
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine which records to return.</param>
		/// <returns>
		///		Returns an array of PositionsRecord objects.
		/// </returns>
		/// <remarks>
		///		The search is passed as a string and will be inserted into the WHERE clause that is SQL query
		///		run against the database. For example, you might pass in:
		///			Column1 = 'value' AND Column2 = 5
		/// 	This method is useful for retrieving read-only lookup values for user interface controls.
		///		For mutable records, you should use GetRecord().
		/// </remarks>
		public static PositionsRecord[] GetRecords(string where)
		{
			// With no order given, results come in primary key order, starting at the first page
			// and capped at the largest batch size.
			return GetRecords(where, null, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
		}

		public static PositionsRecord[] GetRecords(string where,
					OrderBy orderBy)
		{
			return GetRecords(where, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
		}

		/// <summary>
		/// 	The GetRecords method returns an array of Positions objects that meet the
		///		search criteria. The search is passed as a string and will be
		///		inserted into the WHERE clause that is SQL query run against the database. 
		///		For example, you might pass in:
		///		Column1 = "Criteria". This version of GetRecords allows you to limit
		///		the number of records returned by passing in the pageNumber and pageSize.
		///		For example, you could request page 2 of the records with a page size
		///		of 100 records. This would give you records 100 through 199 (zero-based index).
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine which records to return.</param>
		/// <param name="orderBy">How to order the instances ("SQL ORDER BY clause").</param>
		/// <param name="pageIndex">Index of the page (zero-based) to return</param>
		/// <param name="pageSize">The maximum number of records to return.</param>
		/// <returns>
		///		Returns an array of PositionsRecord objects.
		/// </returns>
		/// <remarks>
		///		The search is passed as a string and will be inserted into the WHERE clause that is SQL query
		///		run against the database. For example, you might pass in:
		///			Column1 = 'value' AND Column2 = 5
		/// 	This method is useful for retrieving read-only lookup values for user interface controls.
		///		For mutable records, you should use GetRecord().
		/// </remarks>
		public static PositionsRecord[] GetRecords(string where,
					OrderBy orderBy,
					int pageIndex, 
					int pageSize)
		{
			SqlFilter filter = null;
			// An empty or whitespace-only clause means no filter, so every row matches rather than
			// none.
			if (where != null && where.Trim() != "")
			{
				filter = new SqlFilter(where);
			}
			ArrayList recList = PositionsTable.Instance.GetRecordList(filter,
							orderBy, pageIndex, pageSize);
			// The untyped ArrayList is turned into a typed array by looking up the record type by
			// its full name.
			return (PositionsRecord[])recList.ToArray(Type.GetType("JobApplication.Business.PositionsRecord"));
		}

		/// <summary>
		/// 	The GetRecords method returns an array of PositionsRecord objects that meet the
		///		WhereClause WC. The search is passed as a WhereClause object.
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine which records to return.</param>
		/// <param name="orderBy">How to order the instances ("SQL ORDER BY clause")</param>
		/// <returns>
		///		Returns an array of PositionsRecord objects.
		/// </returns>
		/// <remarks>
		///		The search is passed as a WhereClause object.
		/// </remarks>
		public static PositionsRecord[] GetRecords(WhereClause where,
										OrderBy orderBy,
										int pageIndex, 
										int pageSize)
		{
			// The WhereClause version needs a non-null argument, because GetFilter is called on it
			// without a check.
			ArrayList recList = PositionsTable.Instance.GetRecordList(
									where.GetFilter(), orderBy, pageIndex, pageSize);
			return (PositionsRecord[])recList.ToArray(Type.GetType("JobApplication.Business.PositionsRecord"));
		}

		/// <summary>
		/// 	The GetRecordCount method returns the number of Positions objects that 
		///		meet the search criteria. The search is passed as a 
		///		string and goes in the WHERE clause that is SQL query
		///		run against the database.
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine the records to count.</param>
		/// <returns>
		///		Returns a int indicating the number of objects that meet the search criteria.
		/// </returns>
		/// <remarks>
		///		The search is passed as a string and will be inserted into the WHERE clause that is SQL query
		///		run against the database. For example, you might pass in:
		///			Column1 = 'value' AND Column2 = 5
		/// </remarks>
		public static int GetRecordCount(string where)
		{
			SqlFilter filter = null;
			if (where != null && where.Trim() != "")
			{
				filter = new SqlFilter(where);
			}
			// The count comes back from the data layer as a wider value and is cast to int here.
			return (int)PositionsTable.Instance.GetRecordListCount(filter, null);
		}

		/// <summary>
		/// 	The GetRecordCount method returns the number of Positions objects that 
		///		meet the search criteria. The search is passed as a 
		///		WhereClause WC and goes in the WHERE clause that is SQL query
		///		run against the database.
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine the records to count.</param>
		/// <returns>
		///		Returns a int indicating the number of objects that meet the search criteria.
		/// </returns>
		public static int GetRecordCount(WhereClause where)
		{
			return (int)PositionsTable.Instance.
					GetRecordListCount(where.GetFilter(), null);
		}

		/// <summary>
		/// 	The GetRecord method returns one PositionsRecord object that meets the search criteria and record
		///		options. If more than one record meets the search criteria, it will return the first
		///		record returned from the list of records found. This method is handy wrapper around
		///		GetRecords() when you just need one record.
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine which records to return.</param>
		/// <returns>
		///		Returns one PositionsRecord object.
		/// </returns>
		/// <remarks>
		///		The search is passed as a string and will be inserted into the WHERE clause that is SQL query
		///		run against the database. For example, you might pass in:
		///		Column1 = 'value' AND Column2 = 5
		/// </remarks>
		public static PositionsRecord GetRecord(string where)
		{
			OrderBy orderBy = null;
			return GetRecord(where, orderBy);
		}

		/// <summary>
		/// 	The GetRecord method returns one PositionsRecord object that meets the search criteria and record
		///		options. If more than one record meets the search criteria, it will return the first
		///		record returned from the list of records found. This method is handy wrapper around
		///		GetRecords() when you just need one record.
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine which records to return.</param>
		/// <param name="orderBy">How to order the instances ("SQL ORDER BY clause").</param>
		/// <returns>
		///		Returns one PositionsRecord object.
		/// </returns>
		/// <remarks>
		///		The search is passed as a string and will be inserted into the WHERE clause that is SQL query
		///		run against the database. For example, you might pass in:
		///		"Column1 = 'value' AND Column2 = 5"
		/// </remarks>
		public static PositionsRecord GetRecord(string where, OrderBy orderBy)
		{
			SqlFilter filter = null;
			if (where != null && where.Trim() != "")
			{
				filter = new SqlFilter(where);
			}

			// Only the smallest batch is fetched, so when several rows match, the one returned
			// depends on orderBy, or on the default order if orderBy is null.
			ArrayList recList = PositionsTable.Instance.GetRecordList(filter, orderBy, 					BaseTable.MIN_PAGE_NUMBER, 
						BaseTable.MIN_BATCH_SIZE);
				PositionsRecord rec = null;
			if (recList.Count > 0)
			{
				rec = (PositionsRecord)recList[0];
			}

			return rec;
		}

		/// <summary>
		/// 	The GetValues method runs a SQL SELECT statement to determine the unique 
		///		column's values for the records that meet the search criteria. For example,
		///		you might want to get the unique last names of people with ages between 30 and 40.
		/// </summary>		
		/// <param name="col">Name of column</param>
		/// <param name="where">SQL WHERE clause to determine which records to return.</param>
		/// <param name="maxItems">The maximum number of values to retrieve.</param>
		/// <returns>
		///		Returns an array of strings corresponding to values in the requested column.
		/// </returns>
		public static string[] GetValues(BaseColumn col, WhereClause where, OrderBy orderBy, int maxItems)
		{
			// The flags passed to this selection differ from the statistics selection, which is
			// what makes this a plain value query rather than an aggregate.
			SqlBuilderColumnSelection colsSelection = new SqlBuilderColumnSelection(false, true);
			colsSelection.AddColumn(col);
			// At most maxItems values are returned, always from the first page.
			return PositionsTable.Instance.GetColumnValues(colsSelection, where.GetFilter(), orderBy, MIN_PAGE_NUMBER, maxItems);
		}

		/// <summary>
		/// 	The GetDataTable methods returns a DataTable of records from the 
		///		Positions table. It uses the same Where, 
		///		OrderBy, PageNumber and PageSize parameters as GetRecords.
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine which records to include in the table</param>
		/// <returns>
		///		Returns instance of the requested table.
		/// </returns>
		/// <remarks>
		///		The search is passed as a string and will be inserted into the WHERE clause that is SQL query
		///		run against the database. For example, you might pass in:
		///			Column1 = 'value' AND Column2 = 5
		/// </remarks>
		public static System.Data.DataTable GetDataTable(string where)
		{
			PositionsRecord[] recs = GetRecords(where);
			return PositionsTable.Instance.CreateDataTable(
							(BaseRecord[])recs, null);
		}

		/// <summary>
		/// 	The GetDataTable method returns a System.Data.DataTable of records from the 
		///		Positions table. It uses the same Where, 
		///		OrderBy, PageNumber and PageSize parameters as GetRecords.
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine which records to include in the table</param>
		/// <param name="orderBy">How to order the instances ("SQL ORDER BY clause").</param>
		/// <returns>
		///		Returns instance of the requested table.
		/// </returns>
		/// <remarks>
		///		The search is passed as a string and will be inserted into the WHERE clause that is SQL query
		///		run against the database. For example, you might pass in:
		///			Column1 = 'value' AND Column2 = 5
		/// </remarks>
		public static System.Data.DataTable GetDataTable(string where, OrderBy orderBy)
		{
			PositionsRecord[] recs = GetRecords( 
					where, orderBy);
			return PositionsTable.Instance.CreateDataTable(
							(BaseRecord[])recs, null);
		}

		/// <summary>
		/// 	The GetDataTable method returns a System.Data.DataTable of records from the 
		///		Positions table. It uses the same Where, 
		///		OrderBy, PageNumber and PageSize parameters as GetRecords.
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine which records to include in the table</param>
		/// <param name="orderBy">How to order the instances ("SQL ORDER BY clause")</param>
		/// <param name="pageIndex">Index of the page (zero-based) to return</param>
		/// <param name="pageSize">The maximum number of records to return.</param>
		/// <returns>
		///		Returns instance of the requested table.
		/// </returns>
		/// <remarks>
		///		The search is passed as a string and will be inserted into the WHERE clause that is SQL query
		///		run against the database. For example, you might pass in:
		///			Column1 = 'value' AND Column2 = 5
		/// </remarks>
		public static System.Data.DataTable GetDataTable(string where, 
						OrderBy orderBy, 
						int pageIndex, 
						int pageSize)
		{
			PositionsRecord[] recs = GetRecords( 
					where, orderBy, pageIndex, pageSize);
			return PositionsTable.Instance.CreateDataTable(
								(BaseRecord[])recs, null);
		}
		#endregion


		#region "Update and Insert methods"
		/// <summary>
		/// 	The DeleteRecords method deletes all records that match the
		///		search criteria. The passed-in WHERE clause determines which records to deleted.
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine records to delete.</param>
		/// <remarks>
		///		This method is much more efficient than retrieving the records in a PositionsRecord object and
		///		deleting each one, one at a time.
		///		The search is passed as a string and will be inserted into the WHERE clause that is SQL query
		///		run against the database. For example, you might pass in:
		///			Column1 = 'value' AND Column2 = 5	
		/// </remarks>
		public static void DeleteRecords(string where)
		{
			// An empty clause deletes nothing, whereas GetRecords and Export treat an empty clause
			// as matching every row.
			if (where == null || where.Trim() == "")
			{
				return;
			}

			SqlFilter filter = new SqlFilter(where);
			PositionsTable.Instance.DeleteRecordList(filter);
		}
		#endregion

		#region "Export methods"
		/// <summary>
		/// 	The Export method returns a string of records from the 
		///		Positions table. The format of the string is specified in the
		///		method call. It uses the same Where, 
		///		OrderBy, PageNumber and PageSize parameters as GetRecords.
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine which records to export.</param>
		/// <returns>
		///		Returns string with record values.
		/// </returns>
		/// <remarks>
		///		The search is passed as a string and will be inserted into the WHERE clause that is SQL query
		///		run against the database. For example, you might pass in:
		///			Column1 = 'value' AND Column2 = 5		
		/// 	This method returns a string using default export.
		/// </remarks>
		public static string Export(string where)
		{
			SqlFilter filter = null;
			if (where != null && where.Trim() != "")
			{
				filter = new SqlFilter(where);
			}
			return PositionsTable.Instance.ExportRecordData(filter);
		}

		/// <summary>
		/// 	The Export method returns a string of records from the 
		///		Positions table. The format of the string is specified in the
		///		method call. It uses the same Where, 
		///		OrderBy, PageNumber and PageSize parameters as GetRecords.
		/// </summary>		
		/// <param name="where">SQL WHERE clause to determine which records to export.</param>
		/// <returns>
		///		Returns string with record values.
		/// </returns>
		/// <remarks>
		/// 	This method returns a string using default export.
		/// </remarks>
		public static string Export(WhereClause where)
		{
			// Unlike the other WhereClause overloads, this one accepts null and then exports every
			// row.
			BaseFilter filter = null;
			if (where != null)
			{
				filter = where.GetFilter();
			}
			return PositionsTable.Instance.ExportRecordData(filter);
		}
		#endregion


		#region "Statistics methods"
		/// <summary>
		/// 	The GetSum methods returns a computation intended to measure a statistic 
		///		over a set of Positions records.
		///		It uses the same Where, 
		///		OrderBy, PageNumber and PageSize parameters as GetRecords.
		/// </summary>		
		/// <param name="col">The column to operate on.</param>
		/// <param name="where">SQL WHERE clause to determine which records to summarize.</param>
		/// <param name="orderBy">How to order the instances.</param>
		/// <param name="pageIndex">The zero-based page number to retrieve</param>
		/// <param name="pageSize">The maximum number of records to return.</param>
		/// <returns>
		///		Returns a string with computation results
		/// </returns>
		public static string GetSum(BaseColumn col, WhereClause where, OrderBy orderBy, 
								int pageIndex, int pageSize)
		{
			// The whole selection is one SUM over col, limited by the same filter, order and
			// paging as GetRecords; the result comes back as a string.
			SqlBuilderColumnSelection colsSelection = new SqlBuilderColumnSelection(false, false);
			colsSelection.AddColumn(col, SqlBuilderColumnOperation.OperationType.Sum);
			return PositionsTable.Instance.GetColumnStatistics(colsSelection, where.GetFilter(), orderBy, pageIndex, pageSize);
		}

		/// <summary>
		/// 	The GetCount methods returns a computation intended to measure a statistic 
		///		over a set of Positions records.
		///		It uses the same Where, 
		///		OrderBy, PageNumber and PageSize parameters as GetRecords.  Count
		///		does not respect actual values in the Column, only the count of rows returned.
		/// </summary>		
		/// <param name="col">The column to operate on.</param>
		/// <param name="where">SQL WHERE clause to determine which records to summarize.</param>
		/// <param name="orderBy">How to order the instances.</param>
		/// <param name="pageIndex">The zero-based page number to retrieve</param>
		/// <param name="pageSize">The maximum number of records to return.</param>
		/// <returns>
		///		Returns a string with computation results
		/// </returns>
		public static string GetCount(BaseColumn col, WhereClause where, OrderBy orderBy, 
						int pageIndex, int pageSize)
		{
			// COUNT here counts the rows in the requested page, not the distinct values of col.
			SqlBuilderColumnSelection colsSelection = new SqlBuilderColumnSelection(false, false);
			colsSelection.AddColumn(col, SqlBuilderColumnOperation.OperationType.Count);
			return PositionsTable.Instance.GetColumnStatistics(colsSelection, where.GetFilter(), orderBy, pageIndex, pageSize);
		}

		#endregion
	
		#region "Convenience methods"

		/// <summary>
		/// This returns an array of all the columns in the table.
		/// </summary>
		/// <returns>
		///		Returns an array of Column objects - one for each column in the table.
		/// </returns>
		public static BaseColumn[] GetColumns()
		{
			return PositionsTable.Instance.TableDefinition.Columns;
		}

		/// <summary>
		/// This returns a ColumnList of all the columns in the table.
		/// </summary>
		/// <returns>
		///		Returns a ColumnList for all Columns in the table.
		/// </returns>
		public static ColumnList GetColumnList()
		{
			return PositionsTable.Instance.TableDefinition.ColumnList;
		}

		public static IRecord CreateNewRecord()
		{
			return PositionsTable.Instance.CreateRecord();
		}

		public static IRecord CreateNewRecord(string tempId)
		{
			return PositionsTable.Instance.CreateRecord(tempId);
		}
		#endregion


		#region "Get Column object by name"

		public static bool isReadOnlyColumn(string columnName)
		{
			BaseColumn Col = PositionsTable.GetColumn(columnName);
			// An unknown column name is reported as read-only, so callers will not try to write to
			// it.
			return (Col == null) || Col.IsValuesReadOnly;
		}

		/// <summary>
		/// This method returns a Column object based on the name. 
		///		It searches the table for a single column with a matching name and returns it.
		/// </summary>		
		/// <param name="uniqueColumnName">code name of the column to retrieve.</param>
		/// <returns>
		///		Returns a Column object for the given table.
		/// </returns>
		public static BaseColumn GetColumn(string uniqueColumnName)
		{
			BaseColumn col = PositionsTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);
			return col;
		}
		#endregion


		#region "GetRecordData method FOR INSERTS"

		/// <summary>
		///		The GetRecord method returns a PositionsRecord object used to access data from a given record. 
		/// </summary>		
		/// <param name="id">The primary key of the record</param>
		/// <param name="bMutable">Record can be updated to database when Commit() method is called</param>
		/// <returns>
		///		Returns PositionsRecord object populated from database.
		/// </returns>
		/// <remarks>
		/// This can be used instead of GetRecords() when you want to
		/// manipulate data in a record instead of searching for records.
		/// </remarks>
		public static PositionsRecord GetRecord(string id, bool bMutable)
		{
			PositionsRecord rec = (PositionsRecord)PositionsTable.Instance.GetRecordData(id, bMutable);
			return rec;
		}

		/// <summary>
		///		The GetRecord method returns a PositionsRecord object used to access 
		///		data from a given record. 
		/// </summary>		
		/// <param name="id">KeyValue object containing all the primary key values</param>
		/// <param name="bMutable">Record can be updated to database when Commit() method is called</param>
		/// <returns>
		///		Returns PositionsRecord object populated from database.
		/// </returns>
		/// <remarks>
		/// This can be used instead of GetRecords() when you want to
		/// manipulate data in a record instead of searching for records.
		/// </remarks>
		public static PositionsRecord GetRecord(KeyValue id, bool bMutable)
		{
			PositionsRecord rec = (PositionsRecord)PositionsTable.Instance.GetRecordData(id, bMutable);
			return rec;
		}
		#endregion


		#region "NewRecord method"

		/// <summary>
		/// The NewRecord inserts a new record to the database.
		/// </summary>
		/// <returns>KeyValue object containing the primary key of the record created.</returns>
		public KeyValue NewRecord(
			string TitleValue		)
		{
			// Only Title is set before Create; ID0 is left for the database or data layer to
			// assign, and the new key is read back after the insert.
			IPrimaryKeyRecord rec = (IPrimaryKeyRecord)CreateRecord();
			rec.SetString(TitleValue, TitleColumn);
			rec.Create();
			return rec.GetID();
		}
		#endregion


		#region "DeleteOneRecord method"

		/// <summary>
		/// This method deletes one row of data in the collection of PositionsRecord objects. 
		///		The record deleted is the one whose primary key matches the PrimaryKey value
		///		of the PositionsRecord parameter.
		/// </summary>
		/// <param name="kv">A KeyValue object containing the primary key of the record to be deleted.</param>
		/// <remarks>
		/// It will result in an exception if the key value  does not match a row in the database table.
		/// </remarks>					
		public static void DeleteRecord(KeyValue kv)
		{
			PositionsTable.Instance.DeleteOneRecord(kv);
		}
		#endregion

		#region "DoesRecordExist method"
		
		/// <summary>
		/// This method gets one record of data from the Positions table. 
		///		If the record does not exist, it returns false, otherwise true.
		/// </summary>
		/// <param name="kv">KeyValue object containing the primary key of the record to check.</param>
		public static bool DoesRecordExist(KeyValue kv)
		{
			// Any exception from the lookup, connection failures included, is reported as "does
			// not exist".
			bool retVal = true;
			try
			{
				PositionsTable.GetRecord(kv, false);
			}
			catch (System.Exception)
			{
				retVal = false;
			}

			return retVal;
		}
		#endregion

		#region "Get Key/Value Methods"
		/// <summary>
		/// 	The GetPrimaryKeyColumns method returns a ColumnList with all the columns that 
		///		are a part of the primary key.
		/// </summary>		
		public static ColumnList GetPrimaryKeyColumns()
		{
			if (PositionsTable.Instance.TableDefinition.PrimaryKey != null)
			{
				return PositionsTable.Instance.TableDefinition.PrimaryKey.Columns;
			}
			return null;
		}

		/// <summary>
		/// 	The GetKeyValue method returns a KeyValue populated with the primary 
		///		key information for the key or array of keys passed in.
		/// </summary>	
		///	<param name="key">
		///		A string containing the primary key information delimited by the DatabaseSettings.KeySeparator
		///		property for each primary key column
		///	</param>
		public static KeyValue GetKeyValue(object key)
		{
			KeyValue kval = null;
			if (PositionsTable.Instance.TableDefinition.PrimaryKey != null)
			{
				bool isCompositeKey = false;
				isCompositeKey = PositionsTable.Instance.TableDefinition.PrimaryKey.IsCompositeKey;

				// An array is only split up for a composite key; any other key is turned into a
				// string and parsed, and that string is expected to use the key separator.
				if (isCompositeKey && key.GetType().IsArray  )
				{
					kval = new KeyValue();

					Array a = (Array)key;
					if (a != null)
					{
						ColumnList cols = PositionsTable.Instance.TableDefinition.PrimaryKey.Columns;
						int idx=0;
						foreach (BaseColumn col in cols)
						{
							// Key parts must be given in the same order as the primary key
							// columns, and the array needs at least one entry per column, or
							// GetValue throws.
							string keyVal = a.GetValue(idx).ToString();
							// Views use the columns' unique names as keys; other table
							// types use their internal names.
							if (PositionsTable.Instance.TableDefinition.TableType == TableDefinition.TableTypes.View)
							{
								kval.AddElement(col.UniqueName, keyVal);
							}
							else
							{
								kval.AddElement(col.InternalName, keyVal);
							}
							idx++;
						}
					}
				}
				else
				{
					kval = PositionsTable.Instance.TableDefinition.PrimaryKey.ParseValue(
								key.ToString());
				}
			}
			// Null when the table has no primary key.
			return kval;
		}

		#endregion

	}
	#endregion
}
