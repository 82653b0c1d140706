using System;
using System.Collections;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using JobApplication.Data;

namespace JobApplication.Business
{
  /// <summary>
  /// The BaseEmploymentHistoryTable class is intended to encapsulate table specific
  /// data and methods. It collects all the elements that are shared across all records
  /// in this table in once place.
  ///
  /// DO NOT CHANGE THE CONTENTS OF THIS FILE! This file is regenerated whenever the
  /// table’s layout changes. Use the EmploymentHistoryTable.cs file for any changes you want to make.
  /// </summary>
  [Serializable]
  public class BaseEmploymentHistoryTable : PrimaryKeyTable
  {        
    private readonly string TableDefinitionString = EmploymentHistoryDefinition.GetXMLString();

    // Constructor
    protected BaseEmploymentHistoryTable() 
    {
      // Read in the table schema information
      Initialize();
    } // constructor

    // This method is called by the constructor
    protected virtual void Initialize() 
    {
      XmlTableDefinition xmlTableDef = new XmlTableDefinition(TableDefinitionString);

      base.TableDefinition = new TableDefinition();
      // Names the concrete subclass so the framework can create the right table type by name.
      base.TableDefinition.TableClassName = Assembly.CreateQualifiedName("JobApplication.Business", "JobApplication.Business.EmploymentHistoryTable");
      // The definition's class name is set first, then filled from the XML schema; the column list
      // indexes used by the properties below depend on this schema's column order.
      xmlTableDef.InitializeTableDefinition(base.TableDefinition);

      this.ConnectionName  = xmlTableDef.GetConnectionName();
      this.RecordClassName = Assembly.CreateQualifiedName("JobApplication.Business", "JobApplication.Business.EmploymentHistoryRecord");
      this.ApplicationName = "JobApplication";
      this.DataAdapter     = new EmploymentHistorySqlTable();

      ((MicrosoftDynamicSQLAdapter)this.DataAdapter).ConnectionName = this.ConnectionName;
      this.TableDefinition.AdapterMetaData = this.DataAdapter.AdapterMetaData;

      // Each CodeName must equal the matching property name, and the ColumnList index in every
      // getter must follow the schema's column order (ID0 = 0 ... JobTitle = 6). A reordered
      // schema makes these casts fail or return the wrong column.
      this.ID0Column.CodeName = "ID0";
      this.ApplicantIDColumn.CodeName = "ApplicantID";
      this.EmployerNameColumn.CodeName = "EmployerName";
      this.EmployerLocationColumn.CodeName = "EmployerLocation";
      this.DateStartedColumn.CodeName = "DateStarted";
      this.DateLeftColumn.CodeName = "DateLeft";
      this.JobTitleColumn.CodeName = "JobTitle";
    } // Initialize()
		
    public NumberColumn ID0Column 
    {
      get
      {
        return (NumberColumn) TableDefinition.ColumnList[0];
      }
    }

    /// <summary>
    /// Static shortcuts resolve through the singleton, so they share one definition.
    /// </summary>
    public static NumberColumn ID0 
    {
      get
      {
        return EmploymentHistoryTable.Instance.ID0Column;
      }
    }

    public NumberColumn ApplicantIDColumn 
    {
      get
      {
        return (NumberColumn) TableDefinition.ColumnList[1];
      }
    }

    public static NumberColumn ApplicantID 
    {
      get
      {
        return EmploymentHistoryTable.Instance.ApplicantIDColumn;
      }
    }

    public StringColumn EmployerNameColumn 
    {
      get
      {
        return (StringColumn) TableDefinition.ColumnList[2];
      }
    }

    public static StringColumn EmployerName 
    {
      get
      {
        return EmploymentHistoryTable.Instance.EmployerNameColumn;
      }
    }

    public StringColumn EmployerLocationColumn 
    {
      get
      {
        return (StringColumn) TableDefinition.ColumnList[3];
      }
    }

    public static StringColumn EmployerLocation 
    {
      get
      {
        return EmploymentHistoryTable.Instance.EmployerLocationColumn;
      }
    }

    public DateColumn DateStartedColumn 
    {
      get
      {
        return (DateColumn) TableDefinition.ColumnList[4];
      }
    }

    public static DateColumn DateStarted 
    {
      get
      {
        return EmploymentHistoryTable.Instance.DateStartedColumn;
      }
    }

    public DateColumn DateLeftColumn 
    {
      get
      {
        return (DateColumn) TableDefinition.ColumnList[5];
      }
    }

    public static DateColumn DateLeft 
    {
      get
      {
        return EmploymentHistoryTable.Instance.DateLeftColumn;
      }
    }

    public StringColumn JobTitleColumn 
    {
      get
      {
        return (StringColumn) TableDefinition.ColumnList[6];
      }
    }

    public static StringColumn JobTitle 
    {
      get
      {
        return EmploymentHistoryTable.Instance.JobTitleColumn;
      }
    }

    /// <summary>
    /// Gets an array of records selected from the table.
    /// <summary>
    /// <param name="where">
    /// An SQL WHERE clause (without the WHERE keyword) indicating which records should
    /// be returned. To select all records, leave this argument null or empty.
    /// </param>
    /// <returns>
    /// An array of EmploymentHistoryRecord records.
    /// </returns>
    public static EmploymentHistoryRecord[] GetRecords(string where) 
    {
      OrderBy orderBy = null;
      return GetRecords(where, orderBy, MIN_PAGE_NUMBER, MAX_BATCH_SIZE);
    } // GetRecords()

    /// <summary>
    /// Gets an array of records selected from the table.
    /// <summary>
    /// <param name="where">
    /// An SQL WHERE clause (without the WHERE keyword) indicating which records should
    /// be returned. To select all records, leave this argument null or empty.
    /// </param>
    /// <param name="orderBy">
    /// An SQL ORDER BY clause (without the ORDER BY keywords) indicating the sort 
    /// order for the returned records. To leave the sort order unspecified, leave 
    /// this argument null or empty.
    /// </param>
    /// <returns>
    /// An array of EmploymentHistoryRecord records.
    /// </returns>
    public static EmploymentHistoryRecord[] GetRecords(string where, OrderBy orderBy) 
    {
      return GetRecords(where, orderBy, MIN_PAGE_NUMBER, MAX_BATCH_SIZE);
    } // GetRecords()

    /// <summary>
    /// Gets an array of records selected from the table.
    /// <summary>
    /// <param name="where">
    /// An SQL WHERE clause (without the WHERE keyword) indicating which records should
    /// be returned. To select all records, leave this argument null or empty.
    /// </param>
    /// <param name="orderBy">
    /// An SQL ORDER BY clause (without the ORDER BY keywords) indicating the sort 
    /// order for the returned records. To leave the sort order unspecified, leave 
    /// this argument null or empty.
    /// </param>
    /// <param name="pageIndex">
    /// Paging is used to limit the number of records returned from the database to a
    /// more manageable number for the application to process. This argument indicates
    /// which page to return. To specify the first page, pass 1 in this argument.
    /// </param>
    /// <param name="pageSize">
    /// This argument specifies the number of records included on a page. 
    /// </param>
    /// <returns>
    /// An array of EmploymentHistoryRecord records.
    /// </returns>
    public static EmploymentHistoryRecord[] GetRecords(string where, OrderBy orderBy
        , int pageIndex, int pageSize) 
    {
      SqlFilter filter = null;
      // A blank or whitespace-only clause leaves the filter null, which selects all rows.
      if (where != null && where.Trim() != "")
      {
        filter = new SqlFilter(where);
      }

      ArrayList recordList = EmploymentHistoryTable.Instance.GetRecordList(filter, orderBy,
          pageIndex, pageSize);
      // The typed ToArray builds an array that can be cast to EmploymentHistoryRecord[]; a plain
      // ToArray would give object[] and the cast would fail.
      return (EmploymentHistoryRecord[]) recordList.ToArray(
          System.Type.GetType("JobApplication.Business.EmploymentHistoryRecord"));
    } // GetRecords()

    public static EmploymentHistoryRecord[] GetRecords(WhereClause where, 
        OrderBy orderBy, int pageIndex, int pageSize) 
    {
      // Unlike the string overloads, a null WhereClause is not guarded here and throws on
      // GetFilter().
      ArrayList recordList = EmploymentHistoryTable.Instance.GetRecordList(where.GetFilter(),
          orderBy, pageIndex, pageSize);
      return (EmploymentHistoryRecord[]) recordList.ToArray(
          System.Type.GetType("JobApplication.Business.EmploymentHistoryRecord"));
    } // GetRecords()

    /// <summary>
    /// Gets the number of records selected from the table.
    /// <summary>
    /// <param name="where">
    /// An SQL WHERE clause (without the WHERE keyword) indicating which records should
    /// be counted. To count all records, leave this argument null or empty.
    /// </param>
    /// <returns>
    /// The number of matching records.
    /// </returns>
    public static int GetRecordCount(string where) 
    {
      SqlFilter filter = null;
      if (where != null && where.Trim() != "")
      {
        filter = new SqlFilter(where);
      }

      return (int) EmploymentHistoryTable.Instance.GetRecordListCount(filter, null);
    } // GetRecordCount()
		
    public static int GetRecordCount(WhereClause where) 
    {
      return (int) EmploymentHistoryTable.Instance.GetRecordListCount(where.GetFilter(), null);
    } // GetRecordCount()

    /// <summary>
    /// Returns the first record that matches the criteria passed in.
    /// </summary>
    /// <returns>
    /// EmploymentHistoryRecord object
    /// </returns>
    public static EmploymentHistoryRecord GetRecord(string where) 
    {
      OrderBy orderBy = null;

      return GetRecord(where, orderBy);
    } // GetRecord()

    /// <summary>
    /// Returns the record that matches the criteria passed in. If more than one
    /// record matches, only the first one is returned.
    /// </summary>
    /// <param name="where">
    /// An SQL WHERE clause (without the WHERE keyword) indicating which records should
    /// be returned. To select all records, leave this argument null or empty.
    /// </param>
    /// <param name="orderBy">
    /// An SQL ORDER BY clause (without the ORDER BY keywords) indicating the sort 
    /// order for the returned records. To leave the sort order unspecified, leave 
    /// this argument null or empty.
    /// </param>
    /// <returns>
    /// EmploymentHistoryRecord object
    /// </returns>
    public static EmploymentHistoryRecord GetRecord(string where, OrderBy orderBy) 
    {
      SqlFilter filter = null;
      if (where != null && where.Trim() != "")
      {
        filter = new SqlFilter(where);
      }

      // Asks for the first page with the minimum batch size so only the leading row is fetched;
      // the sort order decides which matching row that is.
      ArrayList recordList = EmploymentHistoryTable.Instance.GetRecordList(filter, orderBy,
          MIN_PAGE_NUMBER, MIN_BATCH_SIZE);
      EmploymentHistoryRecord record = null;
      
      // Returns null rather than throwing when nothing matches.
      if (recordList.Count > 0)
      {
        record = (EmploymentHistoryRecord) recordList[0];
      }

      return record;
    } // GetRecord()

    /// <summary>
    /// Returns the values of the specified column for records matching the criteria
    /// passed in.
    /// </summary>
    /// <param name="col">
    /// A reference to a column in the table.
    /// </param>
    /// <param name="where">
    /// A WhereClause used to specify which records should be returned. 
    /// To select all records, pass an empty WhereClause.
    /// </param>
    /// <param name="orderBy">
    /// An object that identifies how the returned records should be
    /// sorted. To specify no sort order, pass an empty instance
    /// of OrderBy.
    /// </param>
    /// <param name="maxItems">
    /// An integer specifying the maximum number of values to return. If maxItems
    /// is set to 100, for instance, only the first 100 records are selected from
    /// the database.
    /// </param>
    public static string[] GetValues(BaseColumn col, WhereClause where, OrderBy orderBy,
        int maxItems) 
    {
      // The column selection holds only the requested column, so each returned string is that
      // column's value for one row, up to maxItems rows starting at the first page.
      SqlBuilderColumnSelection columns = new SqlBuilderColumnSelection(false, true);
      columns.AddColumn(col);
      return EmploymentHistoryTable.Instance.GetColumnValues(columns, where.GetFilter(),
          orderBy, MIN_PAGE_NUMBER, maxItems);
    } // GetValues()

    public static DataTable GetDataTable(string where) 
    {
      EmploymentHistoryRecord[] records = GetRecords(where);
      return EmploymentHistoryTable.Instance.CreateDataTable(records, null);
    } // GetDataTable()

    public static DataTable GetDataTable(string where, OrderBy orderBy) 
    {
      EmploymentHistoryRecord[] records = GetRecords(where, orderBy);
      return EmploymentHistoryTable.Instance.CreateDataTable(records, null);
    } // GetDataTable()

    public static DataTable GetDataTable(string where, OrderBy orderBy, 
        int pageIndex, int pageSize)
    {
      EmploymentHistoryRecord[] records = GetRecords(where, orderBy, pageIndex, pageSize);
      return EmploymentHistoryTable.Instance.CreateDataTable(records, null);
    } // GetDataTable()

    public static void DeleteRecords(string where) 
    {
      // A null or blank filter returns without deleting anything. This is the reverse of the read
      // methods, where a blank filter selects every row, and it keeps an empty argument from
      // wiping the table.
      if (where == null || where.Trim() == "")
      {
        return;
      }

      SqlFilter filter = new SqlFilter(where);
      EmploymentHistoryTable.Instance.DeleteRecordList(filter);
    } // DeleteRecords()

    /// <summary>
    /// Exports records in comma separated format. The output contains a header with 
    /// column names, followed by a list of comma separated record values. Records are
    /// separated from each other by a line break.
    /// <remarks>
    /// If the where parameter is null or empty, all records are exported.
    /// </remarks>
    /// </summary>
    public static string Export(string where) 
    {
      SqlFilter filter = null;
      if (where != null && where.Trim() != "")
      {
        filter = new SqlFilter(where);
      }

      return EmploymentHistoryTable.Instance.ExportRecordData(filter);
    } // Export()

    /// <summary>
    /// Exports records in comma separated format. The output contains a header with 
    /// column names, followed by a list of comma separated record values. Records are
    /// separated from each other by a line break.
    /// <remarks>
    /// If the where parameter is null or empty, all records are exported.
    /// </remarks>
    /// </summary>
    public static string Export(WhereClause where) 
    {
      BaseFilter filter = null;
      // A null WhereClause exports every record, matching the string overload's handling of an
      // empty clause.
      if (where != null)
      {
        filter = where.GetFilter();
      }

      return EmploymentHistoryTable.Instance.ExportRecordData(filter);
    } // Export()
		
    public static string GetSum(BaseColumn col, WhereClause where, 
        OrderBy orderBy, int pageIndex, int pageSize)
    {
      // The selection carries a SUM operation, so the result is one aggregate value returned as a
      // string rather than a list of rows.
      SqlBuilderColumnSelection sumCol = new SqlBuilderColumnSelection(false, false);
      sumCol.AddColumn(col, SqlBuilderColumnOperation.OperationType.Sum);
      return EmploymentHistoryTable.Instance.GetColumnStatistics(sumCol, 
          where.GetFilter(), orderBy, pageIndex, pageSize);
    } // GetSum()

    public static string GetCount(BaseColumn col, WhereClause where, 
        OrderBy orderBy, int pageIndex, int pageSize)
    {
      // Same as GetSum but counts the column's values; the variable name is reused from GetSum.
      SqlBuilderColumnSelection sumCol = new SqlBuilderColumnSelection(false, false);
      sumCol.AddColumn(col, SqlBuilderColumnOperation.OperationType.Count);
      return EmploymentHistoryTable.Instance.GetColumnStatistics(sumCol, 
          where.GetFilter(), orderBy, pageIndex, pageSize);
    } // GetCount()

    // This method is called to get a list of all the columns
    // in the table. 
    public static BaseColumn[] GetColumns() 
    {
      return EmploymentHistoryTable.Instance.TableDefinition.Columns;
    } // GetColumns()

    // This method is called to get a ColumnList
    // in the table. 
    public static ColumnList GetColumnList() 
    {
      return EmploymentHistoryTable.Instance.TableDefinition.ColumnList;
    } // GetColumnList()

    public static IRecord CreateNewRecord()
    {
      return EmploymentHistoryTable.Instance.CreateRecord();
    } // CreateNewRecord()

    public static IRecord CreateNewRecord(string tempId)
    {
      return EmploymentHistoryTable.Instance.CreateRecord(tempId);
    } // CreateNewRecord()

    public static bool isReadOnlyColumn(string columnName)
    {
      BaseColumn col = GetColumn(columnName);

      // An unknown column name is reported as read-only, so callers never try to write to a column
      // that does not exist.
      if (col == null || col.IsValuesReadOnly) 
      {
        return true;
      }
      else
      {
        return false;
      }
    } // isReadOnlyColumn()

    public static BaseColumn GetColumn(string uniqueColumnName) 
    {
      BaseColumn bc;
      bc = EmploymentHistoryTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);
      return bc;
    } // GetColumn()

    /// <summary>
    ///  Returns a strong typed record; or null if no record matches the 
    /// identifier.
    /// </summary>
    /// <remarks>
    /// If bMutable parameter is false, an immutable parameter is returned, which cannot be modified nor deleted.
    /// </remarks>
    public static EmploymentHistoryRecord GetRecord(string id, bool bMutable) 
    {
      return (EmploymentHistoryRecord) EmploymentHistoryTable.Instance.GetRecordData(id, bMutable);
    } // GetRecord()

    /// <summary>
    ///  Returns a strong typed record; or null if no record matches the 
    /// identifier.
    /// </summary>
    /// <remarks>
    /// If bMutable parameter is false, an immutable parameter is returned, which cannot be modified nor deleted.
    /// </remarks>
    public static EmploymentHistoryRecord GetRecord(KeyValue id, bool bMutable) 
    {
      return (EmploymentHistoryRecord) EmploymentHistoryTable.Instance.GetRecordData(id, bMutable);
    } // GetRecord()

    // Create a new record given information that might appear on the "Add New" page.
    public KeyValue NewRecord (string ApplicantIDValue, string EmployerNameValue, string EmployerLocationValue, string DateStartedValue, string DateLeftValue, string JobTitleValue) 
    {
      IPrimaryKeyRecord newRec = (IPrimaryKeyRecord) this.CreateRecord();
      newRec.SetString(ApplicantIDValue, ApplicantIDColumn);
      newRec.SetString(EmployerNameValue, EmployerNameColumn);
      newRec.SetString(EmployerLocationValue, EmployerLocationColumn);
      newRec.SetString(DateStartedValue, DateStartedColumn);
      newRec.SetString(DateLeftValue, DateLeftColumn);
      newRec.SetString(JobTitleValue, JobTitleColumn);
      // Create() runs after all six values are set. GetID() is read after it so that the returned
      // key reflects the stored record.
      newRec.Create();
      return newRec.GetID() ;
    } // NewRecord()

    /// <summary>
    /// Deletes the records that matches the primary key passed in.
    /// </summary>
    /// <returns>
    /// void
    /// </returns>
    public static void DeleteRecord(KeyValue kv) 
    {
      EmploymentHistoryTable.Instance.DeleteOneRecord(kv);
    } // DeleteRecord()

    // does a record exist?
    public static bool DoesRecordExist(KeyValue kv) 
    {
      // Any exception from the lookup counts as "does not exist", including connection or parse
      // failures, so false does not prove the record is absent.
      bool retVal = true;
      try 
      {
        // this call basically throws an exception if it fails
        GetRecord(kv, false);
      }
      catch(Exception)
      {
        retVal = false;
      }
      return retVal;
    } // DoesRecordExist()
		
		
    /// <summary>
    /// Gets the columns that form the primary key of the EmploymentHistoryTable table.
    /// If the table has no primary key, null is returned.
    /// </summary>			
    /// <returns>
    /// An array of BaseColumn objects that form the primary key of the table.
    /// </returns>
    public static ColumnList GetPrimaryKeyColumns() 
    {
      // Returns null for a keyless table rather than an empty list.
      if (EmploymentHistoryTable.Instance.TableDefinition.PrimaryKey != null) 
      {
        return ((BaseKey) EmploymentHistoryTable.Instance.TableDefinition.PrimaryKey).Columns; 
      } 
      return null;
    } // GetPrimaryKeyColumns()
		
    // get the primary key
    public static KeyValue GetKeyValue(object key) 
    {
      KeyValue keyValue = null;

      if (EmploymentHistoryTable.Instance.TableDefinition.PrimaryKey != null) 
      {
        bool bIsComposite = false;
        bIsComposite = ((BaseKey) EmploymentHistoryTable.Instance.TableDefinition.PrimaryKey).IsCompositeKey;
       // A composite key passed as an array is split up by position: element 0 goes to the first
       // key column, element 1 to the second, and so on. The array must therefore hold at least as
       // many items as the key has columns and in the same order, or GetValue throws.
       if (bIsComposite && key.GetType().IsArray)
        {
          keyValue = new KeyValue();
          Array keyArray = (Array) key;
          if (keyArray != null) 
          {
            ColumnList cols = ((BaseKey) EmploymentHistoryTable.Instance.TableDefinition.PrimaryKey).Columns;
            int counter = 0;
            foreach (BaseColumn col in cols) 
            {
              string colValueString = keyArray.GetValue(counter).ToString();
              // Views are keyed by each column's unique name and base tables by its internal name,
              // so the element name must match the table type or the lookup will not find the
              // record.
              if (EmploymentHistoryTable.Instance.TableDefinition.TableType == TableDefinition.TableTypes.View) 
              {
                keyValue.AddElement(col.UniqueName, colValueString);
              } 
              else
              {
                keyValue.AddElement(col.InternalName, colValueString);
              } // if/else
              counter++;
            } // foreach
          } // if
        } 
        else
        {
          // Single-column keys, and composite keys passed as anything other than an array, are
          // handed to the key's own parser as the value's ToString() text. A null key therefore
          // throws here before any parsing.
          keyValue = EmploymentHistoryTable.Instance.TableDefinition.PrimaryKey.ParseValue(key.ToString());
        } // if/else
      } // if

      // Stays null when the table has no primary key.
      return keyValue;
    } // GetKeyValue()

  } // BaseEmploymentHistoryTable Class
} // namespace JobApplication.Business
