#region Using Directives

using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

using JobApplication.Data;

#endregion

namespace JobApplication.Business
{
#region ApplicationsTable Class

/// <summary>
/// BaseApplicationsTable provides direct access to the Applications table in the database.
/// It is implemented as a Singleton - use the "Instance" member to access the single instance.
/// 	/// </summary>
  
[Serializable()]
public class BaseApplicationsTable : PrimaryKeyTable
{
  #region Table Factory Methods

private readonly string TableDefinitionString = ApplicationsDefinition.GetXMLString();

protected BaseApplicationsTable()
{
  Initialize();
}

protected virtual void Initialize()
{
  XmlTableDefinition xmlDef = new XmlTableDefinition(this.TableDefinitionString);

  this.TableDefinition = new TableDefinition();
  // The class name must be set before InitializeTableDefinition so the loaded definition is tied
  // to the derived ApplicationsTable type.
  this.TableDefinition.TableClassName = Assembly.CreateQualifiedName("JobApplication.Business", "JobApplication.Business.ApplicationsTable");
  xmlDef.InitializeTableDefinition(this.TableDefinition);
  this.ConnectionName = xmlDef.GetConnectionName();
  this.RecordClassName = Assembly.CreateQualifiedName("JobApplication.Business", "JobApplication.Business.ApplicationsRecord");
        
  this.ApplicationName = "JobApplication";
  
  // The SQL adapter needs the connection name read from the XML above, and its metadata is copied
  // into the table definition afterwards, so these three lines must stay in this order.
  this.DataAdapter = new JobApplication.Data.ApplicationsSqlTable();
	((JobApplication.Data.ApplicationsSqlTable)this.DataAdapter).ConnectionName = this.ConnectionName;
	this.TableDefinition.AdapterMetaData = ((JobApplication.Data.ApplicationsSqlTable)this.DataAdapter).AdapterMetaData;
	
// CodeName values must match the property names used in code; they run last because the column
// objects only exist once the XML definition is loaded.
ID0Column.CodeName = "ID0";
FirstNameColumn.CodeName = "FirstName";
LastNameColumn.CodeName = "LastName";
AddressColumn.CodeName = "Address";
CityColumn.CodeName = "City";
StateColumn.CodeName = "State";
ZIPColumn.CodeName = "ZIP";
EmailAddressColumn.CodeName = "EmailAddress";
HomePhoneColumn.CodeName = "HomePhone";
WorkPhoneColumn.CodeName = "WorkPhone";
SSNColumn.CodeName = "SSN";
ImageColumn.CodeName = "Image";
AvaliableToStartColumn.CodeName = "AvaliableToStart";
JobOpeningIDColumn.CodeName = "JobOpeningID";
} 
   #endregion

  #region Public Properties
      /// <summary>
      /// Each column accessor reads a fixed position in ColumnList, so these indexes must follow
      /// the column order in the XML table definition; reordering it silently remaps or fails the
      /// casts.
      /// </summary>
      public NumberColumn ID0Column 
      {
        get { return (NumberColumn)this.TableDefinition.ColumnList[0]; }
      }
        
      /// <summary>
      /// The static shortcuts go through ApplicationsTable.Instance, so the first use of any of
      /// them builds the singleton and runs Initialize.
      /// </summary>
      public static NumberColumn ID0
      {
        get { return ApplicationsTable.Instance.ID0Column; }
      }
        
      public StringColumn FirstNameColumn 
      {
        get { return (StringColumn)this.TableDefinition.ColumnList[1]; }
      }
        
      public static StringColumn FirstName
      {
        get { return ApplicationsTable.Instance.FirstNameColumn; }
      }
        
      public StringColumn LastNameColumn 
      {
        get { return (StringColumn)this.TableDefinition.ColumnList[2]; }
      }
        
      public static StringColumn LastName
      {
        get { return ApplicationsTable.Instance.LastNameColumn; }
      }
        
      public StringColumn AddressColumn 
      {
        get { return (StringColumn)this.TableDefinition.ColumnList[3]; }
      }
        
      public static StringColumn Address
      {
        get { return ApplicationsTable.Instance.AddressColumn; }
      }
        
      public StringColumn CityColumn 
      {
        get { return (StringColumn)this.TableDefinition.ColumnList[4]; }
      }
        
      public static StringColumn City
      {
        get { return ApplicationsTable.Instance.CityColumn; }
      }
        
      public UsaStateColumn StateColumn 
      {
        get { return (UsaStateColumn)this.TableDefinition.ColumnList[5]; }
      }
        
      public static UsaStateColumn State
      {
        get { return ApplicationsTable.Instance.StateColumn; }
      }
        
      public UsaZipCodeColumn ZIPColumn 
      {
        get { return (UsaZipCodeColumn)this.TableDefinition.ColumnList[6]; }
      }
        
      public static UsaZipCodeColumn ZIP
      {
        get { return ApplicationsTable.Instance.ZIPColumn; }
      }
        
      public EmailColumn EmailAddressColumn 
      {
        get { return (EmailColumn)this.TableDefinition.ColumnList[7]; }
      }
        
      public static EmailColumn EmailAddress
      {
        get { return ApplicationsTable.Instance.EmailAddressColumn; }
      }
        
      public StringColumn HomePhoneColumn 
      {
        get { return (StringColumn)this.TableDefinition.ColumnList[8]; }
      }
        
      public static StringColumn HomePhone
      {
        get { return ApplicationsTable.Instance.HomePhoneColumn; }
      }
        
      public StringColumn WorkPhoneColumn 
      {
        get { return (StringColumn)this.TableDefinition.ColumnList[9]; }
      }
        
      public static StringColumn WorkPhone
      {
        get { return ApplicationsTable.Instance.WorkPhoneColumn; }
      }
        
      public StringColumn SSNColumn 
      {
        get { return (StringColumn)this.TableDefinition.ColumnList[10]; }
      }
        
      public static StringColumn SSN
      {
        get { return ApplicationsTable.Instance.SSNColumn; }
      }
        
      public StringColumn ImageColumn 
      {
        get { return (StringColumn)this.TableDefinition.ColumnList[11]; }
      }
        
      public static StringColumn Image
      {
        get { return ApplicationsTable.Instance.ImageColumn; }
      }
        
      public DateColumn AvaliableToStartColumn 
      {
        get { return (DateColumn)this.TableDefinition.ColumnList[12]; }
      }
        
      public static DateColumn AvaliableToStart
      {
        get { return ApplicationsTable.Instance.AvaliableToStartColumn; }
      }
        
      public NumberColumn JobOpeningIDColumn 
      {
        get { return (NumberColumn)this.TableDefinition.ColumnList[13]; }
      }
        
      public static NumberColumn JobOpeningID
      {
        get { return ApplicationsTable.Instance.JobOpeningIDColumn; }
      }
      #endregion

  #region Convenience get by methods.  Add your own here if the default methods are not enough.

  #region Strongly-typed get by where, order by, etc.

  // The where parameter is actual SQL code.
  // The orderBy parameter is an SQL fragment too.

  /// <summary>
  /// Gets an array of records using a where clause
  /// </summary>
  /// <param name="where">An SQL WHERE clause (can be '')</param>
  /// <returns>Returns the records in an array</returns>
  public static ApplicationsRecord[] GetRecords(string where)
  {
   return GetRecords(where, null, MIN_PAGE_NUMBER, MAX_BATCH_SIZE);
  }

  /// <summary>
  /// Gets an array of records using a where clause and order by clause
  /// </summary>
  /// <param name="where">An SQL WHERE clause (can be '')</param>
  /// <returns>Returns the records in an array</returns>
  public static ApplicationsRecord[] GetRecords(string where, OrderBy orderBy)
  {
   return GetRecords(where, orderBy, MIN_PAGE_NUMBER, MAX_BATCH_SIZE);
  }


  /// <summary>
  /// Gets an array of records using a where clause, order by clause, and paging parameters
  /// </summary>
  /// <param name="where">An SQL WHERE clause (can be '')</param>
  /// <param name="orderBy">An SQL ORDER BY clause (can be '')</param>
  /// <param name="pageIndex">The index of the page of data to get.  Index of the first page is 0</param>
  /// <param name="pageSize">The number of rows to get per page</param>
  /// <returns>Returns the records in an array</returns>
  public static ApplicationsRecord[] GetRecords(string @where, OrderBy orderBy, int pageIndex, int pageSize)
  {

   SqlFilter whereFilter = null;
   // A null or whitespace-only where string becomes a null filter, so the query is unfiltered and
   // returns every row up to the page size.
   if (where != null && !where.Trim().Equals(""))
   {
    whereFilter = new SqlFilter(where);
   }

   BaseClasses.Data.BaseTable.PrimaryKeyRecordCollection recordList = (BaseClasses.Data.BaseTable.PrimaryKeyRecordCollection)ApplicationsTable.Instance.GetRecordList(whereFilter, orderBy, pageIndex, pageSize);
   // Type.GetType with a bare type name only resolves if ApplicationsRecord lives in the calling
   // assembly; a null type here makes ToArray fail rather than return an empty array.
   return ((ApplicationsRecord[])(recordList.ToArray(Type.GetType("JobApplication.Business.ApplicationsRecord"))));
  }

  /// <summary>
  /// Gets an array of records using a where clause, order by clause, and paging parameters
  /// </summary>
  /// <param name="where">WHERE clause - WhereClause object</param>
  /// <param name="orderBy">ORDER BY clause - OrderBy object</param>
  /// <param name="pageIndex">The index of the page of data to get.  Index of the first page is 0</param>
  /// <param name="pageSize">The number of rows to get per page</param>
  /// <returns>Returns the records in an array</returns>
  public static ApplicationsRecord[] GetRecords(WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
  {
   BaseClasses.Data.BaseTable.PrimaryKeyRecordCollection recordList = (BaseClasses.Data.BaseTable.PrimaryKeyRecordCollection)ApplicationsTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);
   return ((ApplicationsRecord[])(recordList.ToArray(Type.GetType("JobApplication.Business.ApplicationsRecord"))));
  }

  /// <summary>
  /// Gets the number of records matching a where clause
  /// </summary>
  /// <param name="where">An SQL WHERE clause (can be '')</param>
  /// <returns>Returns the record count returned by the filter</returns>
  public static int GetRecordCount(string where)
  {
   SqlFilter whereFilter = null;
   if (where != null && !where.Trim().Equals(""))
   {
    whereFilter = new SqlFilter(where);
   }

   return (int)ApplicationsTable.Instance.GetRecordListCount(whereFilter, null);
  }

  /// <summary>
  /// Gets the number of records matching a where clause
  /// </summary>
  /// <param name="where">WHERE clause - WhereClause object</param>
  /// <returns>Returns the record count returned by the filter</returns>
  public static int GetRecordCount(WhereClause where)
  {
   return (int)ApplicationsTable.Instance.GetRecordListCount(where.GetFilter(), null);
  }

  /// <summary>
  /// Gets a record using a where clause
  /// </summary>
  /// <param name="where">An SQL WHERE clause (can be '')</param>
  /// <returns>Returns a ApplicationsRecord object</returns>
  public static ApplicationsRecord GetRecord(string where)
  {
   OrderBy orderBy = null;

   return GetRecord(where, orderBy);
  }

  /// <summary>
  /// Gets a record using a where clause and order by clause
  /// </summary>
  /// <param name="where">An SQL WHERE clause (can be '')</param>
  /// <param name="orderBy">An SQL ORDER BY clause (can be '')</param>
  /// <returns>Returns a ApplicationsRecord object</returns>
  public static ApplicationsRecord GetRecord(string where, OrderBy orderBy)
  {
   SqlFilter whereFilter = null;
   if (where != null && !where.Trim().Equals(""))
   {
    whereFilter = new SqlFilter(where);
   }

   // Asks for only the smallest batch on the first page, so with several matches the orderBy
   // decides which single record comes back; with no orderBy the choice is left to the database.
   BaseClasses.Data.BaseTable.PrimaryKeyRecordCollection recordList = (BaseClasses.Data.BaseTable.PrimaryKeyRecordCollection)ApplicationsTable.Instance.GetRecordList(whereFilter, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MIN_BATCH_SIZE);
   ApplicationsRecord recordObj = null;
   // No match is not an error: the method returns null, so callers must check for it.
   if (recordList.Count > 0)
   {
    recordObj = (ApplicationsRecord)recordList[0];
   }

   return recordObj;
  }

  #endregion

  #region Get values for one column

  /// <summary>
  /// Gets a list of values using distinct rows
  /// </summary>
  /// <param name="col">The Column whose data should be retrieved</param>
  /// <param name="where">A WhereClause object for SQL's WHERE</param>
  /// <param name="orderBy">An OrderBy object for SQL's ORDER BY</param>
  /// <param name="maxItems">The maximum number of values to retrieve.
  /// NOTE: May or may not be supported by the underlying provider</param>
  /// <returns>Returns an array of distict values</returns>
  public static string[] GetValues(BaseColumn col, WhereClause where, OrderBy orderBy, int maxItems)
  {
   BaseClasses.Data.SqlBuilderColumnSelection sqlColumns = new BaseClasses.Data.SqlBuilderColumnSelection(false, true);
   sqlColumns.AddColumn(col);

   // The column selection asks the provider for distinct values; maxItems is passed as the page
   // size from the first page, so it caps the result count.
   return ApplicationsTable.Instance.GetColumnValues(sqlColumns, where.GetFilter(), orderBy, BaseTable.MIN_PAGE_NUMBER, maxItems);
  }

  #region GetValues methods

  #endregion
  #endregion

  #region Strongly-typed get DataTable

  /// <summary>
  /// Returns a datatable containing the desired records and columns.
  /// </summary>
  /// <param name="where">SQL WHERE clause without the word WHERE.</param>
  public static DataTable GetDataTable(string where)
  {
   ApplicationsRecord[] recordsArray = GetRecords(where);
   // A null column list asks CreateDataTable for its default column set; the table is named to
   // match the database table.
   DataTable dataTable = ApplicationsTable.Instance.CreateDataTable(recordsArray, null);
   dataTable.TableName = "Applications";

   return dataTable;
  }


  /// <summary>
  /// Returns a datatable containing the desired records and columns.
  /// </summary>
  /// <param name="where">SQL WHERE clause without the word WHERE.</param>
  public static DataTable GetDataTable(string where, OrderBy orderBy)
  {
   ApplicationsRecord[] recordsArray = GetRecords(where, orderBy);
   DataTable dataTable = ApplicationsTable.Instance.CreateDataTable(recordsArray, null);
   dataTable.TableName = "Applications";

   return dataTable;
  }

  /// <summary>
  /// Returns a datatable containing the desired records and columns.
  /// </summary>
  /// <param name="where">SQL WHERE clause without the word WHERE.</param>
  public static DataTable GetDataTable(string where, OrderBy orderBy, int pageIndex, int pageSize)
  {
   ApplicationsRecord[] recordsArray = GetRecords(where, orderBy, pageIndex, pageSize);
   DataTable dataTable = ApplicationsTable.Instance.CreateDataTable(recordsArray, null);
   dataTable.TableName = "Applications";

   return dataTable;
  }

  #endregion

  #region Delete Records
  /// <summary>
  /// Delete records based on an SQL WHERE clause.
  /// </summary>
  /// <param name="where">An SQL WHERE clause; nothing is deleted if it is empty</param>
  public static void DeleteRecords(string where)
  {
   // Unlike the read methods, an empty or whitespace where clause returns without deleting
   // anything; a null filter here would otherwise address the whole table.
   if (where == null || where.Trim().Equals("")) return;

   SqlFilter whereFilter = new SqlFilter(where);

   ApplicationsTable.Instance.DeleteRecordList(whereFilter);
  }
  #endregion

  #region Export data
  /// <summary>
  /// Export some records to XML
  /// </summary>
  public static string Export(string where)
  {
   SqlFilter whereFilter = null;
   // An empty where clause exports every record, including SSN and photo values.
   if (where != null && !where.Trim().Equals(""))
   {
    whereFilter = new SqlFilter(where);
   }

   return ApplicationsTable.Instance.ExportRecordData(whereFilter);
  }
  /// <summary>
  /// Export some records to XML
  /// </summary>
  public static string Export(WhereClause where)
  {
   BaseFilter whereFilter = null;
   // A null WhereClause is accepted here and exports everything, while the other WhereClause
   // overloads call GetFilter on it directly and would throw on null.
   if (where != null)
   {
    whereFilter = where.GetFilter();
   }

   return ApplicationsTable.Instance.ExportRecordData(whereFilter);
  }
  #endregion

  #region Functions

  public static string GetSum(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
  {
   BaseClasses.Data.SqlBuilderColumnSelection sqlColumns = new BaseClasses.Data.SqlBuilderColumnSelection(false, false);
   sqlColumns.AddColumn(col, BaseClasses.Data.SqlBuilderColumnOperation.OperationType.Sum);
   // Statistics come back as a string, formatted by the provider; the page arguments limit which
   // rows the aggregate covers.
   return ApplicationsTable.Instance.GetColumnStatistics(sqlColumns, where.GetFilter(), orderBy, pageIndex, pageSize);
  }

  public static string GetCount(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
  {
   BaseClasses.Data.SqlBuilderColumnSelection sqlColumns = new BaseClasses.Data.SqlBuilderColumnSelection(false, false);
   // COUNT uses the same statistics path as SUM, so the count is also returned as text and must be
   // parsed by the caller.
   sqlColumns.AddColumn(col, BaseClasses.Data.SqlBuilderColumnOperation.OperationType.Count);
   return ApplicationsTable.Instance.GetColumnStatistics(sqlColumns, where.GetFilter(), orderBy, pageIndex, pageSize);
  }
  #endregion

  #endregion

  //Get Columns

  #region Convenience Get Columns methods



  public static BaseColumn[] GetColumns()
  {
   return ApplicationsTable.Instance.TableDefinition.Columns;
  }





  /// <summary>
  /// Gets all the columns.
  /// </summary>
  /// <returns></returns>
  public static ColumnList GetColumnList()
  {
   return ApplicationsTable.Instance.TableDefinition.ColumnList;
  }

  #endregion

  #region Convenience Create Record methods

  /// <summary>
  /// Creates a default instance of Applications record that is not associated with the database.
  /// This is different from the new operator, where the record is associated with an empty row
  /// in the table. You have to use the Create method to commit this record to the database.
  /// </summary>
  /// <returns>Returns the ApplicationsRecord object</returns>
  /// ATTENTION:The record instance is a real record that is identical to any other record
  ///           that is retrieved from the database with the GetRecord methods.
  public static IRecord CreateNewRecord()
  {
   return ApplicationsTable.Instance.CreateRecord();
  } 

  /// <summary>
  /// Creates a default instance of Applications record that is not associated with the database.
  /// This is different from the new operator, where the record is associated with an empty row
  /// in the table. You have to use the Create method to commit this record to the database.
  /// </summary>
  /// <param name="tempId">An identifier, which can be used to identify the record in the code.</param>
  /// <returns>Returns the ApplicationsRecord object</returns>
  /// ATTENTION:The record instance is a real record that is identical to any other record
  ///           that is retrieved from the database with the GetRecord methods.
  public static IRecord CreateNewRecord(string tempId)
  {
   return ApplicationsTable.Instance.CreateRecord(tempId);
  }
  #endregion

  #region Convenience Get Value Methods

  public static bool isReadOnlyColumn(string columnName)
  {
   BaseColumn column = GetColumn(columnName);
   // An unknown column name counts as read-only, so callers never try to write to a column that
   // does not exist.
   return (column == null || column.IsValuesReadOnly);
  }

  public static BaseColumn GetColumn(string uniqueColumnName)
  {
   BaseColumn column = ApplicationsTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);
   return column;
  }

  #endregion

  #region Convenience GetRecord Methods

  public static ApplicationsRecord GetRecord(string id, bool bMutable)
  {
    // bMutable is passed straight through and chooses whether the returned record may be edited
    // and saved.
    return (ApplicationsRecord)ApplicationsTable.Instance.GetRecordData(id, bMutable);
  }

  public static ApplicationsRecord GetRecord(KeyValue id, bool bMutable)
  {
    return (ApplicationsRecord)ApplicationsTable.Instance.GetRecordData(id, bMutable);
  }

  #endregion

  #region Convenience AddNew Method
  public KeyValue NewRecord(string FirstNameValue, string LastNameValue, string AddressValue, string CityValue, string StateValue, string ZIPValue, string EmailAddressValue, string HomePhoneValue, string WorkPhoneValue, string SSNValue, string ImageValue, string AvaliableToStartValue, string JobOpeningIDValue)
  {
   // Every value is passed as a string and converted by the column type on SetString, so a badly
   // formatted date or number fails here before anything is written.
   IPrimaryKeyRecord rec = (IPrimaryKeyRecord)CreateRecord();

   rec.SetString(FirstNameValue, FirstNameColumn);
   rec.SetString(LastNameValue, LastNameColumn);
   rec.SetString(AddressValue, AddressColumn);
   rec.SetString(CityValue, CityColumn);
   rec.SetString(StateValue, StateColumn);
   rec.SetString(ZIPValue, ZIPColumn);
   rec.SetString(EmailAddressValue, EmailAddressColumn);
   rec.SetString(HomePhoneValue, HomePhoneColumn);
   rec.SetString(WorkPhoneValue, WorkPhoneColumn);
   rec.SetString(SSNValue, SSNColumn);
   rec.SetString(ImageValue, ImageColumn);
   rec.SetString(AvaliableToStartValue, AvaliableToStartColumn);
   rec.SetString(JobOpeningIDValue, JobOpeningIDColumn);
   // The row is inserted only at Create; the returned ID is the key assigned once the record has
   // been stored.
   rec.Create();
   return rec.GetID();
  }

  #endregion

  #region Convenience delete record method

  public static void DeleteRecord(KeyValue kv)
  {
   // Deletes only the row for this key value; a key that matches nothing is left to
   // DeleteOneRecord to handle.
   ApplicationsTable.Instance.DeleteOneRecord(kv);
  }

  #endregion

  #region Convenience DoesRecordExist method
  public static bool DoesRecordExist(KeyValue kv)
  {
    // Existence is inferred from GetRecord not throwing, so any failure, including a lost
    // connection, is reported as "does not exist".
    bool ret = true;
    
    try 
    {
      ApplicationsTable.GetRecord(kv, false);
    }
    catch(Exception)
    {
      ret = false;
    }

    return ret;
  }

  #endregion

  #region Convenience methods to get the keys from a record or records

  public static ColumnList GetPrimaryKeyColumns()
  {
    if (ApplicationsTable.Instance.TableDefinition.PrimaryKey != null)
      return ((BaseKey)ApplicationsTable.Instance.TableDefinition.PrimaryKey).Columns;

    // Null means the table definition has no primary key; callers must handle it.
    return null;
  }

  public static KeyValue GetKeyValue(object key)
  {
    KeyValue keyValue = null;
    
    if (ApplicationsTable.Instance.TableDefinition.PrimaryKey != null)
    {
      bool compositeType;
      
      compositeType = ((BaseKey)ApplicationsTable.Instance.TableDefinition.PrimaryKey).IsCompositeKey;
      // The array path is taken only when the key is both composite and an array; a scalar for a
      // composite key, or an array for a single-column key, falls through to ParseValue on
      // key.ToString().
      if (compositeType && key.GetType().IsArray)
      {
        keyValue = new KeyValue();
        Array a = key as Array;
        int numElements;

        if (a != null)
        {
          numElements = a.Length;
          
          ColumnList columns = ((BaseKey)ApplicationsTable.Instance.TableDefinition.PrimaryKey).Columns;
          int index = 0;

          // Array elements are matched to key columns by position, so the array must be in
          // key-column order and at least as long as the column list, or GetValue throws.
          foreach (BaseColumn column in columns)
          {
             String value = a.GetValue(index).ToString();
            // Views key their elements by UniqueName, all other tables by InternalName.
            if(ApplicationsTable.Instance.TableDefinition.TableType == TableDefinition.TableTypes.View)
              keyValue.AddElement(column.UniqueName, value);
            else
              keyValue.AddElement(column.InternalName, value);

            index++;
          }
        }

      }
      else
      {
        // A null key throws here, since ToString is called on it.
        keyValue = ApplicationsTable.Instance.TableDefinition.PrimaryKey.ParseValue(key.ToString());
      }
    }

    return keyValue;
  }

  #endregion
} // End of BaseApplicationsTable class
    #endregion
} // JobApplication.Business
