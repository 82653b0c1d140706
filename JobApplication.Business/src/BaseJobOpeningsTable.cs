using System;
using System.Collections;
using System.Data;


using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Configuration;
using BaseClasses.Utils;

using JobApplication.Data;

namespace JobApplication.Business
{
#region "Class BaseJobOpeningsTable"

/// <summary>
/// The generated superclass for the <see cref="JobOpeningsTable"></see> class.
/// </summary>
[Serializable()]
public class BaseJobOpeningsTable : PrimaryKeyTable
{
	
	// The xml definition that describes this table.
	private readonly string TableDefinitionString = JobOpeningsDefinition.GetXMLString();

	/// <summary>
	/// Constructs a new instance of the <b>BaseJobOpeningsTable</b> class. 
	/// </summary>
	protected BaseJobOpeningsTable()
	{
		Initialize();
	} // constructor
	
	protected virtual void Initialize() 
	{
		XmlTableDefinition tableDefCreator = new XmlTableDefinition(TableDefinitionString);
				
		// The definition object is created empty and filled from the XML, and its class name is
		// set before it is initialized.
		this.TableDefinition = new TableDefinition();
		
		this.TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName("JobApplication.Business", "JobApplication.Business.JobOpeningsTable");
		
		tableDefCreator.InitializeTableDefinition(this.TableDefinition);
		
		
		
		// The connection name comes from the XML definition and is copied onto the SQL adapter, so
		// both use the same connection.
		this.ConnectionName = tableDefCreator.GetConnectionName();
		this.RecordClassName = System.Reflection.Assembly.CreateQualifiedName("JobApplication.Business", "JobApplication.Business.JobOpeningsRecord");
		this.ApplicationName = "JobApplication";
		
		this.DataAdapter = new JobOpeningsSqlTable();
		((JobOpeningsSqlTable) this.DataAdapter).ConnectionName = this.ConnectionName;
		
		// Adapter metadata is taken from the adapter after it exists, so this must follow the
		// adapter's construction.
		this.TableDefinition.AdapterMetaData = this.DataAdapter.AdapterMetaData;
		
		// The code names must be set after the definition has been filled, since the column
		// properties read from its column list.
		ID0Column.CodeName = "ID0";
		JobPositionColumn.CodeName = "JobPosition";
		OpenDateColumn.CodeName = "OpenDate";
		ExpirationDateColumn.CodeName = "ExpirationDate";
		DescriptionColumn.CodeName = "Description";
		DepartmentIDColumn.CodeName = "DepartmentID";
		
	} // Initialize
	
  #region "Properties"
	/// <summary>
	/// Each column property reads a fixed position in the table definition's column list, so these
	/// indexes must match the order of columns in the XML definition (0 through 5 here).
	/// </summary>
	public BaseClasses.Data.NumberColumn ID0Column
	{
		get
		{
			return (BaseClasses.Data.NumberColumn)((System.Collections.ArrayList)this.TableDefinition.ColumnList)[0];
		}
	}
	/// <summary>
	/// Static shortcut that goes through the shared table instance; the same pattern applies to
	/// each static column property below.
	/// </summary>
	public static BaseClasses.Data.NumberColumn ID0
	{
		get
		{
			return JobOpeningsTable.Instance.ID0Column;
		}
	}
	public BaseClasses.Data.NumberColumn JobPositionColumn
	{
		get
		{
			return (BaseClasses.Data.NumberColumn)((System.Collections.ArrayList)this.TableDefinition.ColumnList)[1];
		}
	}
	public static BaseClasses.Data.NumberColumn JobPosition
	{
		get
		{
			return JobOpeningsTable.Instance.JobPositionColumn;
		}
	}
	public BaseClasses.Data.DateColumn OpenDateColumn
	{
		get
		{
			return (BaseClasses.Data.DateColumn)((System.Collections.ArrayList)this.TableDefinition.ColumnList)[2];
		}
	}
	public static BaseClasses.Data.DateColumn OpenDate
	{
		get
		{
			return JobOpeningsTable.Instance.OpenDateColumn;
		}
	}
	public BaseClasses.Data.DateColumn ExpirationDateColumn
	{
		get
		{
			return (BaseClasses.Data.DateColumn)((System.Collections.ArrayList)this.TableDefinition.ColumnList)[3];
		}
	}
	public static BaseClasses.Data.DateColumn ExpirationDate
	{
		get
		{
			return JobOpeningsTable.Instance.ExpirationDateColumn;
		}
	}
	public BaseClasses.Data.ClobColumn DescriptionColumn
	{
		get
		{
			return (BaseClasses.Data.ClobColumn)((System.Collections.ArrayList)this.TableDefinition.ColumnList)[4];
		}
	}
	public static BaseClasses.Data.ClobColumn Description
	{
		get
		{
			return JobOpeningsTable.Instance.DescriptionColumn;
		}
	}
	public BaseClasses.Data.NumberColumn DepartmentIDColumn
	{
		get
		{
			return (BaseClasses.Data.NumberColumn)((System.Collections.ArrayList)this.TableDefinition.ColumnList)[5];
		}
	}
	public static BaseClasses.Data.NumberColumn DepartmentID
	{
		get
		{
			return JobOpeningsTable.Instance.DepartmentIDColumn;
		}
	}
  #endregion

#region GetRecord methods




  #region Where Clause string...
  /// <summary>
  /// Gets an array of <see cref="JobOpeningsRecord"/> objects that match the conditions specified in the <i>where</i> param.
  /// </summary> 
  public static JobOpeningsRecord[] GetRecords(string where)
  {
  	return GetRecords(where, null);
  }
  
  /// <summary>
  /// Gets an array of <see cref="JobOpeningsRecord"/> objects that match the conditions specified in the <i>where</i> param.
  /// </summary> 
  public static JobOpeningsRecord[] GetRecords(string where, OrderBy orderBy)
  {
  	// With no paging given, the first page at the maximum batch size is read.
  	return GetRecords(where, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
  }

  /// <summary>
  /// Gets an array of <see cref="JobOpeningsRecord"/> objects that match the conditions specified in the <i>where</i> param.
  /// </summary> 
  public static JobOpeningsRecord[] GetRecords(string where, OrderBy orderBy, int pageIndex, int pageSize)
  {

  	BaseFilter mySearchFilter = null;
  	// A null or blank where string leaves the filter null, which selects all rows rather than
  	// none.
  	if (where != null && where.Trim() != "")
  	{
  		mySearchFilter = new SqlFilter(where);
  		
  	}
  
  	ArrayList recList = JobOpeningsTable.Instance.GetRecordList(mySearchFilter, orderBy, pageIndex, pageSize);
  
  	// The untyped list is converted by resolving the record type by name, so that name must stay
  	// in step with the record class.
  	return (JobOpeningsRecord[])recList.ToArray(Type.GetType("JobApplication.Business.JobOpeningsRecord"));
  }
  #endregion
  
  #region Where Clause WhereClause...

  /// <summary>
  /// Gets an array of <see cref="JobOpeningsRecord"/> objects using a <see cref="WhereClause" />
  /// </summary>
  public static JobOpeningsRecord[] GetRecords(WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
  {
  	// Unlike the string overloads, a null WhereClause here throws rather than meaning "all rows";
  	// the same holds for the other WhereClause overloads except Export.
  	ArrayList recList = JobOpeningsTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);
  
  	return (JobOpeningsRecord[])recList.ToArray(Type.GetType("JobApplication.Business.JobOpeningsRecord"));
  }
  #endregion


#endregion

#region Advanced static methods

  #region Where Clause string...
  /// <summary>
  /// Gets the record count for the matching records.
  /// </summary> 
  public static int GetRecordCount(string where)
  {

  	BaseFilter mySearchFilter = null;
  	if (where != null && where.Trim() != "")
  	{
  		mySearchFilter = new SqlFilter(where);
  		
  	}
  
  	// The count is narrowed to int, so a count larger than int's range would not fit.
  	return (int)JobOpeningsTable.Instance.GetRecordListCount(mySearchFilter, null);
  }
  #endregion
  
  #region Where Clause WhereClause...
  /// <summary>
  /// Gets the record count for the matching records.
  /// </summary>
  public static int GetRecordCount(WhereClause where)
  {
  	return (int)JobOpeningsTable.Instance.GetRecordListCount(where.GetFilter(), null);
  }
  #endregion

  public static JobOpeningsRecord GetRecord(string where)
  {
  	OrderBy orderBy = null;
  	return GetRecord(where, orderBy);
  }

  /// <summary>
  /// Searches the database for the row that matches the <i>where</i> parameter.
  /// If there is more than one record that matches, it returns the first record found.
  /// Returns null if not found.
  /// </summary>
  public static JobOpeningsRecord GetRecord(string where, OrderBy orderBy)
  {

  	BaseFilter wc = null;
  	if (where != null && where.Trim() != "")
  	{
  		wc = new SqlFilter(where);
  		
  	}
  
  	// Only a minimum-size batch from the first page is fetched; with no orderBy, which of several
  	// matching rows comes first is left to the database.
  	ArrayList recList = JobOpeningsTable.Instance.GetRecordList(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MIN_BATCH_SIZE);
  	
  	JobOpeningsRecord rec = null;
  	// An empty result returns null rather than throwing.
  	if (recList.Count > 0)
  	{
  		rec = (JobOpeningsRecord)recList[0];
  	}
  
  	return rec;
  }

  #region Where Clause WhereClause...
  /// <summary>
  /// Gets a list of values from the underlying data source.
  /// </summary>
  public static string[] GetValues(BaseColumn col, WhereClause where, OrderBy orderBy, int maxItems)
  {
  	// Only the one requested column is selected, and at most maxItems values from the first page
  	// are returned.
  	SqlBuilderColumnSelection sbcs = new SqlBuilderColumnSelection(false, true);
  	sbcs.AddColumn(col);
  	
  	return JobOpeningsTable.Instance.GetColumnValues(sbcs, where.GetFilter(), orderBy, MIN_PAGE_NUMBER, maxItems);
  }
  #endregion 
  
  #region GetDataTable
  /// <summary>
  /// Creates a DataTable from the matching database records.
  /// </summary>
  public static DataTable GetDataTable(string where)
  {
  	
  	JobOpeningsRecord[] recs = GetRecords(where);
  	
  	return JobOpeningsTable.Instance.CreateDataTable(recs, null);
  }


  /// <summary>
  /// Creates a DataTable from the matching database records.
  /// </summary>
  public static DataTable GetDataTable(string where, OrderBy orderBy)
  {
  	
  	JobOpeningsRecord[] recs = GetRecords(where, orderBy);
  	
  	return JobOpeningsTable.Instance.CreateDataTable(recs, null);
  }

  /// <summary>
  /// Creates a DataTable from the matching database records.
  /// </summary>
  public static DataTable GetDataTable(string where, OrderBy orderBy, int pageIndex, int pageSize)
  {
  	
  	JobOpeningsRecord[] recs = GetRecords(where, orderBy, pageIndex, pageSize);

  	return JobOpeningsTable.Instance.CreateDataTable(recs, null);
  }
  #endregion
  
  
  public static void DeleteRecords(string where)
  {
  	// An empty or blank filter returns without deleting anything, so a missing condition can never
  	// turn into deleting every row.
  	if (where == null || where.Trim() == "")
  		return;
  	
 	BaseFilter deleteFilter = new SqlFilter(where);
 	JobOpeningsTable.Instance.DeleteRecordList(deleteFilter);
  }

  public static string Export(string where)
  {
  	
  	BaseFilter wc = null;
  	if (where != null && where.Trim() != "")
  	{
  		wc = new SqlFilter(where);
  		
  	}

  	return JobOpeningsTable.Instance.ExportRecordData(wc);
  }

  /// <summary>
  /// Returns a tab-delimited string containing the matching records.
  /// </summary>
  public static string Export(WhereClause where)
  {
    BaseFilter wc = null;
  	// A null WhereClause exports every row.
  	if (where != null)
  	{
  		wc = where.GetFilter();
  		
  	}

  	return JobOpeningsTable.Instance.ExportRecordData(wc);
  }

  #region Where Clause WhereClause, OrderBy...
  public static string GetSum(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
  {
  	// The column is summed over the filtered and paged rows, and the total comes back as a string.
  	SqlBuilderColumnSelection sbcs = new SqlBuilderColumnSelection(false, false);
  	sbcs.AddColumn(col, SqlBuilderColumnOperation.OperationType.Sum);
  	
  	return JobOpeningsTable.Instance.GetColumnStatistics(sbcs, where.GetFilter(), orderBy, pageIndex, pageSize);
  }
  #endregion

  #region Where Clause WhereClause, OrderBy...
  public static string GetCount(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
  {
  	// Same as GetSum but counts the column's values, also returned as a string.
  	SqlBuilderColumnSelection sbcs = new SqlBuilderColumnSelection(false, false);
  	sbcs.AddColumn(col, SqlBuilderColumnOperation.OperationType.Count);
  	
  	return JobOpeningsTable.Instance.GetColumnStatistics(sbcs, where.GetFilter(), orderBy, pageIndex, pageSize);
  }
  #endregion

	public static BaseColumn[] GetColumns() {
		return JobOpeningsTable.Instance.TableDefinition.Columns;
	}

	public static ColumnList GetColumnList() {
		return JobOpeningsTable.Instance.TableDefinition.ColumnList;
	}
	public static IRecord CreateNewRecord()
	{
		return JobOpeningsTable.Instance.CreateRecord();
	}
	public static IRecord CreateNewRecord(string tempId)
	{
		return JobOpeningsTable.Instance.CreateRecord(tempId);
	}
	public static bool isReadOnlyColumn(string columnName)
	{
		BaseColumn col = GetColumn(columnName);
		// An unknown column name counts as read-only, so callers never treat a missing column as
		// writable.
		return (col == null || col.IsValuesReadOnly);
	}
	public static BaseColumn GetColumn(string uniqueColumnName)
	{
		BaseColumn col = JobOpeningsTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);
		return col;
	}
  /// <summary>
  /// Gets the record from the database that matches the lookup value.
  /// This method gets the record regardless of whether it is marked as deleted.
  /// </summary>
  public static JobOpeningsRecord GetRecord(string id, bool bMutable)
  {
  	// Deleted-marked records are returned as well; bMutable is handed to the table when the record
  	// is read.
  	return (JobOpeningsRecord) JobOpeningsTable.Instance.GetRecordData(id, bMutable);
  }


  /// <summary>
  /// Gets the record from the database that matches the lookup value. 
  /// This method gets the record regardless of whether it is marked as deleted.
  /// </summary>
  public static JobOpeningsRecord GetRecord(KeyValue id , bool bMutable)
  {
    
    return (JobOpeningsRecord)JobOpeningsTable.Instance.GetRecordData(id, bMutable);
  }

#endregion

#region Methods to create and delete records

	/// <summary>
	/// Every value is given as a string and converted by the column's own type on set, so dates and
	/// numbers must be in a form those columns accept. No value is set for ID0, so the returned key
	/// is read back after Create.
	/// </summary>
	public KeyValue NewRecord(string JobPositionValue, string OpenDateValue, string ExpirationDateValue, string DescriptionValue, string DepartmentIDValue)
	{
		IPrimaryKeyRecord rec = (IPrimaryKeyRecord)CreateRecord();
		
		rec.SetString(JobPositionValue, this.JobPositionColumn);
		rec.SetString(OpenDateValue, this.OpenDateColumn);
		rec.SetString(ExpirationDateValue, this.ExpirationDateColumn);
		rec.SetString(DescriptionValue, this.DescriptionColumn);
		rec.SetString(DepartmentIDValue, this.DepartmentIDColumn);
		rec.Create();
		
		return rec.GetID();
	}

	public static void DeleteRecord(KeyValue kv)
	{
		JobOpeningsTable.Instance.DeleteOneRecord(kv);
	}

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
	/// Gets the primary key columns for the JobOpeningsTable table. 
	/// </summary>
	public static ColumnList GetPrimaryKeyColumns()

	{
		// Returns null when the table definition has no primary key.
		if (JobOpeningsTable.Instance.TableDefinition.PrimaryKey != null)
		{
			return ((BaseKey) JobOpeningsTable.Instance.TableDefinition.PrimaryKey).Columns;
		}
		
		return null;
	}


	/// <summary>
	/// Gets the KeyValue for the JobOpeningsTable table based on the primary key value specified.
	/// </summary>
	public static KeyValue GetKeyValue(Object key) 
	{
		KeyValue pkValue = null;
		
		// Without a primary key no KeyValue is built and null is returned.
		if (JobOpeningsTable.Instance.TableDefinition.PrimaryKey != null)
		{
			bool v2KeyFormat = false;
			
			v2KeyFormat = ((BaseKey) JobOpeningsTable.Instance.TableDefinition.PrimaryKey).IsCompositeKey;
			
			// Composite keys passed as an array become one element per key column, taken by
			// position, so the array order must match the key's column order. A shorter array
			// makes GetValue throw, and a null element throws on ToString. A non-composite key, or
			// a composite key given as a non-array, falls through to ParseValue on its string
			// form.
			if (v2KeyFormat && key.GetType().IsArray)
			{
				pkValue = new KeyValue();
							
				Array valueArray = (Array) key;
				
				if (valueArray != null)
				{
					ColumnList cols = ((BaseKey) JobOpeningsTable.Instance.TableDefinition.PrimaryKey).Columns;
				
					int count = 0;
					
					foreach (BaseColumn column in cols) 
					{
						String colValue = valueArray.GetValue(count).ToString();
						
						// Views address key elements by the column's unique name,
						// every other table type by its internal name.
						if (JobOpeningsTable.Instance.TableDefinition.TableType == TableDefinition.TableTypes.View) 
						{
							pkValue.AddElement(column.UniqueName, colValue);

						}
						else
						{
							pkValue.AddElement(column.InternalName, colValue);
						}
						
						count++;
					}
					
				}
			}
			else
			{
			
				pkValue = JobOpeningsTable.Instance.TableDefinition.PrimaryKey.ParseValue(key.ToString());
			}
		}
		

		return pkValue;
	}
#endregion

} // class BaseJobOpeningsTable
#endregion

} // namespace JobApplication.Business
