namespace JobApplication.Business
{
	#region Namespaces

	using System;
	using System.Data;
	using System.Collections;
	using System.Reflection;

	using BaseClasses;
	using BaseClasses.Data;
	using BaseClasses.Data.SqlProvider;
	using BaseClasses.Configuration;
	using BaseClasses.Utils;

	using JobApplication.Business;
	using JobApplication.Data;

	#endregion

	/// <summary>
	/// The generated superclass for the <see cref="EducationTable"></see> class.
	/// </summary>
	/// <remarks>
	/// The EducationTable class contains the methods to create instances from database records.
	/// Each of the methods returning either single or multiple record instances accept
	/// where, order by and pagination logic; for example: EducationTable.GetRecords(where, orderBy, pageIndex, pageSize).
	/// <p>
	/// Special features of these methods include:
	/// <ul>
	///		<li>
	///			The where logic is documented in further detail at <see cref="WhereClause"></see>.
	///		</li>
	///		<li>
	///			The order by logic is documented in further detail at <see cref="OrderBy"></see>.
	///		</li>
	///		<li>
	///			If null or an empty string is passed into the where clause, then no filtering will occur.
	///		</li>
	/// </ul>
	/// </p>
	/// <p>
	/// To create a new instance use the respective method, e.g. EducationTable.CreateNewRecord().
	/// </p>
	/// </remarks>
	/// <seealso cref="EducationRecord"></seealso>
	/// <seealso cref="PrimaryKeyTable"></seealso>
	/// <seealso cref="WhereClause"></seealso>
	/// <seealso cref="OrderBy"></seealso>
	[Serializable]
	public class BaseEducationTable : BaseClasses.Data.PrimaryKeyTable
	{
		#region Constructor

		/// <summary>
		/// Built once per instance from the schema definition; Initialize parses it, so it must be
		/// assigned before the constructor body runs, which field initializers guarantee.
		/// </summary>
		private readonly string TableDefinitionString = EducationDefinition.GetXMLString();

		/// <summary>
		/// Default constructor that will initialize all columns and properties that are associated with this
		/// instance.
		/// </summary>
		protected BaseEducationTable() : base()
		{
			// Initialize is virtual and runs from the base constructor path, so an override sees
			// subclass fields that are not yet initialized.
			Initialize();
		}

		/// <summary>
		/// This method sets up a skeleton instance.
		/// </summary>
		protected virtual void Initialize()
		{
			// Setup the Xml Table Definition
			XmlTableDefinition xtd = new XmlTableDefinition(TableDefinitionString);

			// Setup the table definition instance
			this.TableDefinition = new TableDefinition();
			// The table class name is stored as an assembly-qualified string, so renaming
			// EducationTable or moving it to another namespace breaks the lookup without any
			// compile error.
			this.TableDefinition.TableClassName = Assembly.CreateQualifiedName("JobApplication.Business", "JobApplication.Business.EducationTable");

			// Fills the column list from the XML; the column accessors below index into that list,
			// so this call must come before any CodeName is set.
			xtd.InitializeTableDefinition(this.TableDefinition);

			// Get the connection name defined from the xml string
			this.ConnectionName = xtd.GetConnectionName();

			// Set the class name of the record instances

			this.RecordClassName = Assembly.CreateQualifiedName("JobApplication.Business", "JobApplication.Business.EducationRecord");   

			// Set the application name
			this.ApplicationName = "JobApplication";   
			
			// Set the data adapter to use
			this.DataAdapter = new EducationSqlTable();

			// Pass the connection name on to the data adapter
			((MicrosoftDynamicSQLAdapter)this.DataAdapter).ConnectionName = this.ConnectionName;

			// Update the AdapterMetaData with the one from the database layer
			this.TableDefinition.AdapterMetaData = this.DataAdapter.AdapterMetaData;
			
			// Setup the internal column names, the ones used in the code
			this.ID0Column.CodeName = "ID0";
			// The CodeName assignments rely on ColumnList order 0 to 9 matching the XML
			// definition; reordering the XML silently remaps every accessor.
			this.ApplicationIDColumn.CodeName = "ApplicationID";
			this.SchoolNameColumn.CodeName = "SchoolName";
			this.SchoolLocationColumn.CodeName = "SchoolLocation";
			this.AttendedFromColumn.CodeName = "AttendedFrom";
			this.AttendedToColumn.CodeName = "AttendedTo";
			this.CreditHoursCompletedColumn.CodeName = "CreditHoursCompleted";
			this.GraduateColumn.CodeName = "Graduate";
			this.MajorColumn.CodeName = "Major";
			this.MinorColumn.CodeName = "Minor";
		}
		#endregion

		#region Shortcut methods for accessing columns  without table name prefix

		/// <summary>
		/// Shortcut property accessor to the table column: ID0.
		/// </summary>
		/// <value>
		/// Of type <see cref="NumberColumn"></see>.
		/// </value>
		public NumberColumn ID0Column
		{
			get
			{
				// Index 0 is the primary key column; the cast throws InvalidCastException if the
				// definition at that position is not numeric.
				return (NumberColumn)(this.TableDefinition.ColumnList[0]);
			}
		}

		/// <summary>
		/// Shortcut property accessor to the table column: <see cref="JobApplication.Business.EducationTable.ID0Column"></see>.
		/// </summary>
		/// <remarks>
		/// This property is a static version of <see cref="JobApplication.Business.EducationTable.ID0Column"></see> where the static <see cref="JobApplication.Business.EducationTable.Instance"></see> is accessed as the target instance.
		/// </remarks>
		/// <value>
		/// Of type <see cref="NumberColumn"></see>.
		/// </value>
		public static NumberColumn ID0
		{
			get
			{
				// Every static column shortcut goes through the singleton, so the first touch of
				// any of them constructs EducationTable and parses the XML.
				return EducationTable.Instance.ID0Column;
			}
		}
  
		/// <summary>
		/// Shortcut property accessor to the table column: ApplicationID.
		/// </summary>
		/// <value>
		/// Of type <see cref="NumberColumn"></see>.
		/// </value>
		public NumberColumn ApplicationIDColumn
		{
			get
			{
				return (NumberColumn)(this.TableDefinition.ColumnList[1]);
			}
		}

		/// <summary>
		/// Shortcut property accessor to the table column: <see cref="JobApplication.Business.EducationTable.ApplicationIDColumn"></see>.
		/// </summary>
		/// <remarks>
		/// This property is a static version of <see cref="JobApplication.Business.EducationTable.ApplicationIDColumn"></see> where the static <see cref="JobApplication.Business.EducationTable.Instance"></see> is accessed as the target instance.
		/// </remarks>
		/// <value>
		/// Of type <see cref="NumberColumn"></see>.
		/// </value>
		public static NumberColumn ApplicationID
		{
			get
			{
				return EducationTable.Instance.ApplicationIDColumn;
			}
		}
  
		/// <summary>
		/// Shortcut property accessor to the table column: SchoolName.
		/// </summary>
		/// <value>
		/// Of type <see cref="StringColumn"></see>.
		/// </value>
		public StringColumn SchoolNameColumn
		{
			get
			{
				return (StringColumn)(this.TableDefinition.ColumnList[2]);
			}
		}

		/// <summary>
		/// Shortcut property accessor to the table column: <see cref="JobApplication.Business.EducationTable.SchoolNameColumn"></see>.
		/// </summary>
		/// <remarks>
		/// This property is a static version of <see cref="JobApplication.Business.EducationTable.SchoolNameColumn"></see> where the static <see cref="JobApplication.Business.EducationTable.Instance"></see> is accessed as the target instance.
		/// </remarks>
		/// <value>
		/// Of type <see cref="StringColumn"></see>.
		/// </value>
		public static StringColumn SchoolName
		{
			get
			{
				return EducationTable.Instance.SchoolNameColumn;
			}
		}
  
		/// <summary>
		/// Shortcut property accessor to the table column: SchoolLocation.
		/// </summary>
		/// <value>
		/// Of type <see cref="StringColumn"></see>.
		/// </value>
		public StringColumn SchoolLocationColumn
		{
			get
			{
				return (StringColumn)(this.TableDefinition.ColumnList[3]);
			}
		}

		/// <summary>
		/// Shortcut property accessor to the table column: <see cref="JobApplication.Business.EducationTable.SchoolLocationColumn"></see>.
		/// </summary>
		/// <remarks>
		/// This property is a static version of <see cref="JobApplication.Business.EducationTable.SchoolLocationColumn"></see> where the static <see cref="JobApplication.Business.EducationTable.Instance"></see> is accessed as the target instance.
		/// </remarks>
		/// <value>
		/// Of type <see cref="StringColumn"></see>.
		/// </value>
		public static StringColumn SchoolLocation
		{
			get
			{
				return EducationTable.Instance.SchoolLocationColumn;
			}
		}
  
		/// <summary>
		/// Shortcut property accessor to the table column: AttendedFrom.
		/// </summary>
		/// <value>
		/// Of type <see cref="DateColumn"></see>.
		/// </value>
		public DateColumn AttendedFromColumn
		{
			get
			{
				return (DateColumn)(this.TableDefinition.ColumnList[4]);
			}
		}

		/// <summary>
		/// Shortcut property accessor to the table column: <see cref="JobApplication.Business.EducationTable.AttendedFromColumn"></see>.
		/// </summary>
		/// <remarks>
		/// This property is a static version of <see cref="JobApplication.Business.EducationTable.AttendedFromColumn"></see> where the static <see cref="JobApplication.Business.EducationTable.Instance"></see> is accessed as the target instance.
		/// </remarks>
		/// <value>
		/// Of type <see cref="DateColumn"></see>.
		/// </value>
		public static DateColumn AttendedFrom
		{
			get
			{
				return EducationTable.Instance.AttendedFromColumn;
			}
		}
  
		/// <summary>
		/// Shortcut property accessor to the table column: AttendedTo.
		/// </summary>
		/// <value>
		/// Of type <see cref="DateColumn"></see>.
		/// </value>
		public DateColumn AttendedToColumn
		{
			get
			{
				return (DateColumn)(this.TableDefinition.ColumnList[5]);
			}
		}

		/// <summary>
		/// Shortcut property accessor to the table column: <see cref="JobApplication.Business.EducationTable.AttendedToColumn"></see>.
		/// </summary>
		/// <remarks>
		/// This property is a static version of <see cref="JobApplication.Business.EducationTable.AttendedToColumn"></see> where the static <see cref="JobApplication.Business.EducationTable.Instance"></see> is accessed as the target instance.
		/// </remarks>
		/// <value>
		/// Of type <see cref="DateColumn"></see>.
		/// </value>
		public static DateColumn AttendedTo
		{
			get
			{
				return EducationTable.Instance.AttendedToColumn;
			}
		}
  
		/// <summary>
		/// Shortcut property accessor to the table column: CreditHoursCompleted.
		/// </summary>
		/// <value>
		/// Of type <see cref="NumberColumn"></see>.
		/// </value>
		public NumberColumn CreditHoursCompletedColumn
		{
			get
			{
				return (NumberColumn)(this.TableDefinition.ColumnList[6]);
			}
		}

		/// <summary>
		/// Shortcut property accessor to the table column: <see cref="JobApplication.Business.EducationTable.CreditHoursCompletedColumn"></see>.
		/// </summary>
		/// <remarks>
		/// This property is a static version of <see cref="JobApplication.Business.EducationTable.CreditHoursCompletedColumn"></see> where the static <see cref="JobApplication.Business.EducationTable.Instance"></see> is accessed as the target instance.
		/// </remarks>
		/// <value>
		/// Of type <see cref="NumberColumn"></see>.
		/// </value>
		public static NumberColumn CreditHoursCompleted
		{
			get
			{
				return EducationTable.Instance.CreditHoursCompletedColumn;
			}
		}
  
		/// <summary>
		/// Shortcut property accessor to the table column: Graduate.
		/// </summary>
		/// <value>
		/// Of type <see cref="StringColumn"></see>.
		/// </value>
		public StringColumn GraduateColumn
		{
			get
			{
				return (StringColumn)(this.TableDefinition.ColumnList[7]);
			}
		}

		/// <summary>
		/// Shortcut property accessor to the table column: <see cref="JobApplication.Business.EducationTable.GraduateColumn"></see>.
		/// </summary>
		/// <remarks>
		/// This property is a static version of <see cref="JobApplication.Business.EducationTable.GraduateColumn"></see> where the static <see cref="JobApplication.Business.EducationTable.Instance"></see> is accessed as the target instance.
		/// </remarks>
		/// <value>
		/// Of type <see cref="StringColumn"></see>.
		/// </value>
		public static StringColumn Graduate
		{
			get
			{
				return EducationTable.Instance.GraduateColumn;
			}
		}
  
		/// <summary>
		/// Shortcut property accessor to the table column: Major.
		/// </summary>
		/// <value>
		/// Of type <see cref="StringColumn"></see>.
		/// </value>
		public StringColumn MajorColumn
		{
			get
			{
				return (StringColumn)(this.TableDefinition.ColumnList[8]);
			}
		}

		/// <summary>
		/// Shortcut property accessor to the table column: <see cref="JobApplication.Business.EducationTable.MajorColumn"></see>.
		/// </summary>
		/// <remarks>
		/// This property is a static version of <see cref="JobApplication.Business.EducationTable.MajorColumn"></see> where the static <see cref="JobApplication.Business.EducationTable.Instance"></see> is accessed as the target instance.
		/// </remarks>
		/// <value>
		/// Of type <see cref="StringColumn"></see>.
		/// </value>
		public static StringColumn Major
		{
			get
			{
				return EducationTable.Instance.MajorColumn;
			}
		}
  
		/// <summary>
		/// Shortcut property accessor to the table column: Minor.
		/// </summary>
		/// <value>
		/// Of type <see cref="StringColumn"></see>.
		/// </value>
		public StringColumn MinorColumn
		{
			get
			{
				return (StringColumn)(this.TableDefinition.ColumnList[9]);
			}
		}

		/// <summary>
		/// Shortcut property accessor to the table column: <see cref="JobApplication.Business.EducationTable.MinorColumn"></see>.
		/// </summary>
		/// <remarks>
		/// This property is a static version of <see cref="JobApplication.Business.EducationTable.MinorColumn"></see> where the static <see cref="JobApplication.Business.EducationTable.Instance"></see> is accessed as the target instance.
		/// </remarks>
		/// <value>
		/// Of type <see cref="StringColumn"></see>.
		/// </value>
		public static StringColumn Minor
		{
			get
			{
				return EducationTable.Instance.MinorColumn;
			}
		}
  		#endregion

		/// <summary>
		/// Retrieves a list of <see cref="EducationRecord"></see> objects.
		/// </summary>
		/// <returns>
		/// An array of <see cref="EducationRecord"></see> objects that correspond to the specified filter and sort criteria.
		/// </returns>
		public static EducationRecord[] GetRecords(string where)
		{
			// A null or blank where means no filter, so this call can return up to MAX_BATCH_SIZE
			// rows of the whole table.
			return GetRecords(where, null,BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
		}

		/// <summary>
		/// Retrieves a list of <see cref="EducationRecord"></see> objects.
		/// </summary>
		/// <returns>
		/// An array of <see cref="EducationRecord"></see> objects that correspond to the specified filter and sort criteria.
		/// </returns>
		public static EducationRecord[] GetRecords(string where, OrderBy orderBy)
		{
			return GetRecords(where, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
		}

		/// <summary>
		/// Retrieves a list of <see cref="EducationRecord"></see> objects.
		/// </summary>
		/// <returns>
		/// An array of <see cref="EducationRecord"></see> objects that correspond to the specified filter and sort criteria.
		/// </returns>
		public static EducationRecord[] GetRecords(string where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			SqlFilter filter = null;
			// Whitespace-only text counts as empty and gives an unfiltered query rather than an
			// invalid SQL fragment.
			if (where !=null && where.Trim()!= "")
			{
				filter = new SqlFilter(where);
			}
			
			// The where text goes into the SQL filter as written, so callers are responsible for
			// the values they put into it.
			ArrayList recordList = EducationTable.Instance.GetRecordList(filter, orderBy, pageIndex, pageSize);

			// Type.GetType with a name that is not assembly-qualified only resolves when
			// EducationRecord lives in this assembly; if it does not, the result is null and
			// ToArray throws.
			return (EducationRecord[])recordList.ToArray(Type.GetType("JobApplication.Business.EducationRecord"));
		}

		/// <summary>
		/// Retrieves a list of <see cref="EducationRecord"></see> objects.
		/// </summary>
		/// <returns>
		/// An array of <see cref="EducationRecord"></see> objects that correspond to the specified filter and sort criteria.
		/// </returns>
		public static EducationRecord[] GetRecords(WhereClause where, OrderBy orderBy, int pageIndex, int pageSize )
		{
			// Unlike the string overloads, a null WhereClause is not accepted here and throws
			// NullReferenceException.
			ArrayList recordList = EducationTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);
			
			return (EducationRecord[])recordList.ToArray(Type.GetType("JobApplication.Business.EducationRecord"));
		}

		/// <summary>
		/// Retrieves the number of objects defined by the specified filter and sort criteria.
		/// </summary>
		/// <returns>
		/// The total number of objects defined by the specified filter and sort criteria.
		/// </returns>
		public static int GetRecordCount(string where)
		{
			SqlFilter filter = null;
			if (where !=null && where.Trim()!= "")
			{
				filter = new SqlFilter(where);
			}
			
			// Sorting is irrelevant to a count, so no OrderBy is passed.
			return (int)EducationTable.Instance.GetRecordListCount(filter, null);
		}

		/// <summary>
		/// Retrieves the number of objects defined by the specified filter and sort criteria.
		/// </summary>
		/// <returns>
		/// The total number of objects defined by the specified filter and sort criteria.
		/// </returns>
		public static int GetRecordCount(WhereClause where)
		{
			// A null WhereClause throws NullReferenceException here as well.
			return (int)EducationTable.Instance.GetRecordListCount(where.GetFilter(), null);
		}

		/// <summary>
		/// Retrieves a single object that matches the specified sort and filter criteria.
		/// </summary>
		/// <returns>
		/// The single object that matches the specified sort and filter criteria.
		/// </returns>
		public static EducationRecord GetRecord(string where)
		{	
			OrderBy orderBy = null;
			return GetRecord(where, orderBy);
		}

		/// <summary>
		/// Retrieves a single object that matches the specified sort and filter criteria.
		/// </summary>
		/// <returns>
		/// The single object that matches the specified sort and filter criteria.
		/// </returns>
		public static EducationRecord GetRecord(string where, OrderBy orderBy)
		{	
			SqlFilter filter = null;
			if (where !=null && where.Trim()!= "")
			{
				filter = new SqlFilter(where);
			}

			// Asks for a single-row page, so when several rows match, the OrderBy decides which
			// one is returned.
			ArrayList recordList = EducationTable.Instance.GetRecordList(filter, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MIN_BATCH_SIZE);
			EducationRecord record = null;
			// No match gives null rather than an exception.
			if(recordList.Count > 0)
				record = (EducationRecord)recordList[0];

			return record;
		}

		/// <summary>
		/// Retrieves the column values for each <see cref="EducationRecord"></see>
		/// object in the list.
		/// </summary>
		/// <returns>
		/// An array of values.
		/// </returns>
		public static string[] GetValues(BaseColumn col, WhereClause where, OrderBy orderBy, int maxItems)
		{
			// Selects only the requested column, so maxItems caps the number of values returned,
			// starting from the first page.
			SqlBuilderColumnSelection colsel = new SqlBuilderColumnSelection(false, true);
			colsel.AddColumn(col);

			return EducationTable.Instance.GetColumnValues(colsel, where.GetFilter(), orderBy, BaseTable.MIN_PAGE_NUMBER, maxItems);
		}


		/// <summary>
		/// Retrieves a list of <see cref="EducationRecord"></see>
		/// objects using a where filter.
		/// </summary>
		/// <returns>
		/// A DataTable holding the <see cref="EducationRecord"></see> objects.
		/// </returns>
		public static DataTable GetDataTable(string where)
		{
			EducationRecord[] recordList = GetRecords(where);
			return EducationTable.Instance.CreateDataTable(recordList, null);
		}

		/// <summary>
		/// Retrieves a list of <see cref="EducationRecord"></see>
		/// objects using a where and order by filter.
		/// </summary>
		/// <returns>
		/// A DataTable holding the <see cref="EducationRecord"></see> objects.
		/// </returns>
		public static DataTable GetDataTable(string where, OrderBy orderBy)
		{
			EducationRecord[] recordList = GetRecords(where, orderBy);
			return EducationTable.Instance.CreateDataTable(recordList, null);
		}

		/// <summary>
		/// Retrieves a list of <see cref="EducationRecord"></see>
		/// objects using a where and order by filter.
		/// </summary>
		/// <returns>
		/// A DataTable holding the <see cref="EducationRecord"></see> objects.
		/// </returns>
		public static DataTable GetDataTable(string where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			EducationRecord[] recordList = GetRecords(where,orderBy, pageIndex, pageSize);
			return EducationTable.Instance.CreateDataTable(recordList, null);
		}

		/// <summary>
		/// Deletes all <see cref="EducationRecord"></see> objects that match the specified
		/// filter criteria.
		/// </summary>
		public static void DeleteRecords(string where)
		{
			// Refuses an empty filter so that a blank where never deletes every row; the call just
			// returns.
			if (where == null || where.Trim()== "")
			{
				return;
			}

			SqlFilter filter = new SqlFilter(where);

			EducationTable.Instance.DeleteRecordList(filter);
		}

		/// <summary>
		/// Exports all <see cref="EducationRecord"></see> objects that match the specified
		/// filter criteria.
		/// </summary>
		public static string Export(string where)
		{
			SqlFilter filter = null;
			if (where != null && where.Trim()!= "")
			{
				filter = new SqlFilter(where);
			}
			return EducationTable.Instance.ExportRecordData(filter);
		}

		/// <summary>
		/// Exports all <see cref="EducationRecord"></see> objects that match the specified
		/// filter criteria.
		/// </summary>
		public static string Export(WhereClause where)
		{
			// For export, a null WhereClause is allowed and means all rows, unlike the other
			// WhereClause overloads.
			BaseFilter filter = null;
			if (where != null)
			{
				filter = where.GetFilter();
			}
			return EducationTable.Instance.ExportRecordData(filter);
		}

        public static string GetSum(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
        {
			// The result comes back as a string, so callers must parse it.
			SqlBuilderColumnSelection colsel = new SqlBuilderColumnSelection(false, false);
			// A summed column must be numeric for the query to run.
			colsel.AddColumn(col, SqlBuilderColumnOperation.OperationType.Sum);
			return EducationTable.Instance.GetColumnStatistics(colsel, where.GetFilter(), orderBy, pageIndex, pageSize);
        }

        public static string GetCount(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
        {
			SqlBuilderColumnSelection colsel = new SqlBuilderColumnSelection(false, false);
			// The count is paged by pageIndex and pageSize like the other queries.
			colsel.AddColumn(col, SqlBuilderColumnOperation.OperationType.Count);
			return EducationTable.Instance.GetColumnStatistics(colsel, where.GetFilter(), orderBy, pageIndex, pageSize);
        }

		/// <summary>
		/// Gets an array of all the columns in the table.
		/// </summary>
		/// <returns></returns>
		public static BaseColumn[] GetColumns()
		{
			return EducationTable.Instance.TableDefinition.Columns;
		}

		/// <summary>
		/// Gets a column list instance of all columns in the table.
		/// </summary>
		/// <returns></returns>
		public static ColumnList GetColumnList()
		{
			return EducationTable.Instance.TableDefinition.ColumnList;
		}

		/// <summary>
		/// Creates a new record of <see cref="IRecord"></see> type.
		/// </summary>
		/// <returns></returns>
		public static IRecord CreateNewRecord()
		{
			return EducationTable.Instance.CreateRecord();
		}

		/// <summary>
		/// Creates a new record of <see cref="IRecord"></see> type.
		/// </summary>
		/// <returns></returns>
		public static IRecord CreateNewRecord(string tempId)
		{
			return EducationTable.Instance.CreateRecord(tempId);
		}

		/// <summary>
		/// Determine whether the column is read-only.
		/// </summary>
		/// <param name="columnName"></param>
		/// <returns></returns>
		public static bool isReadOnlyColumn(string columnName)
		{
			// An unknown column name is treated as read-only, so callers never try to write to it.
			BaseColumn column = GetColumn(columnName);

			if(column == null)
				return true;

			return column.IsValuesReadOnly;
		}

		/// <summary>
		/// Get the column for a unique column name.
		/// </summary>
		/// <param name="uniqueColumnName"></param>
		/// <returns></returns>
		public static BaseColumn GetColumn(string uniqueColumnName)
		{
			BaseColumn column = EducationTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);
			return column;
		}

		/// <summary>
		/// Retrieves a single instance of the <see cref="EducationRecord"></see> class
		/// using its id.
		/// </summary>
		/// <returns>
		/// A single instance of the <see cref="EducationRecord"></see> class.
		/// </returns>
		public static EducationRecord GetRecord(string id, bool bMutable)
		{
			// bMutable selects whether the returned record can be edited and saved.
			return (EducationRecord)EducationTable.Instance.GetRecordData(id, bMutable);
		}

		/// <summary>
		/// Retrieves a single instance of the <see cref="EducationRecord"></see> class
		/// using its key value.
		/// </summary>
		/// <returns>
		/// A single instance of the <see cref="EducationRecord"></see> class.
		/// </returns>
		public static EducationRecord GetRecord(KeyValue id, bool bMutable)
		{
			return (EducationRecord)EducationTable.Instance.GetRecordData(id, bMutable);
		}
        /// <summary>
        /// Every value is passed as text and converted by its column; the ID0 key is not set here
        /// and is read back from the record after Create.
        /// </summary>
        public KeyValue NewRecord(string ApplicationIDValue, string SchoolNameValue, string SchoolLocationValue, string AttendedFromValue, string AttendedToValue, string CreditHoursCompletedValue, string GraduateValue, string MajorValue, string MinorValue)
        {
			IPrimaryKeyRecord irec = (IPrimaryKeyRecord)this.CreateRecord();

			// An unparsable string for a number or date column fails at this step, before anything
			// is written to the database.
			irec.SetString(ApplicationIDValue, ApplicationIDColumn);
			irec.SetString(SchoolNameValue, SchoolNameColumn);
			irec.SetString(SchoolLocationValue, SchoolLocationColumn);
			irec.SetString(AttendedFromValue, AttendedFromColumn);
			irec.SetString(AttendedToValue, AttendedToColumn);
			irec.SetString(CreditHoursCompletedValue, CreditHoursCompletedColumn);
			irec.SetString(GraduateValue, GraduateColumn);
			irec.SetString(MajorValue, MajorColumn);
			irec.SetString(MinorValue, MinorColumn);
            irec.Create();
            // Returns the key assigned on insert, which is needed to reload or delete this entry.
            return irec.GetID();
       }

		public static void DeleteRecord(KeyValue kv)
		{
			EducationTable.Instance.DeleteOneRecord(kv);
		}

		/// <summary>
		/// Any exception counts as not found, so connection or permission errors also make this
		/// return false.
		/// </summary>
		public static bool DoesRecordExist(KeyValue kv)
		{
			bool bExists = true;

			try
			{
				GetRecord(kv, false);
			}
			catch (Exception)
			{
				bExists = false;
			}

			return bExists;
		}

		/// <summary>
		/// Retrieves the columns that are defined as primary keys. 
		/// </summary>
		/// <returns>
		/// A ColumnList instance.
		/// </returns>
		public static ColumnList GetPrimaryKeyColumns()
		{
			if (EducationTable.Instance.TableDefinition.PrimaryKey != null)
			{
				return ((BaseKey)EducationTable.Instance.TableDefinition.PrimaryKey).Columns;
			}
			else
			{
				return null;
			}
		}

		public static KeyValue GetKeyValue(object key)
		{
			KeyValue kv = null;
			if (EducationTable.Instance.TableDefinition.PrimaryKey != null)
			{
				bool bUseColumnName = false;
				bUseColumnName = ((BaseKey)EducationTable.Instance.TableDefinition.PrimaryKey).IsCompositeKey;
				// The array form is only used for composite keys; a single key, or a non-array
				// value, goes through ParseValue on its string form.
				if (bUseColumnName && key.GetType().IsArray)
				{
					//Composite key given as an array of values.
					kv = new KeyValue();
					Array arr = (Array)key;
					// After the cast this check always passes, because key is already known to be
					// an array.
					if (arr!=null)
					{

						int i = 0;
						ColumnList cols = ((BaseKey)EducationTable.Instance.TableDefinition.PrimaryKey).Columns;

						// Array elements are matched to key columns by position, so the array must
						// hold at least as many values as there are key columns, in the same
						// order.
						foreach (BaseColumn col in cols)
						{
							string val = arr.GetValue(i).ToString();

							// Views name key elements by unique name, other table
							// types by internal name.
							if (EducationTable.Instance.TableDefinition.TableType == TableDefinition.TableTypes.View)
							{
								kv.AddElement(col.UniqueName, val);
							}
							else
							{
								kv.AddElement(col.InternalName, val);
							}
							i++;
						}
					}
				}

				else
				{
					// A null key throws NullReferenceException here; when the table has no primary
					// key, the result is null.
					kv = EducationTable.Instance.TableDefinition.PrimaryKey.ParseValue(key.ToString());
				}
			}
			return kv;
		}
	}
}
