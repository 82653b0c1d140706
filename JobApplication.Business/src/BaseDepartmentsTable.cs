/*
 * Gives data access to a departments table. The constructor builds a table definition from an XML
 * definition string, connects a SQL data adapter and names the two columns. The static helpers
 * send every query, count, export, delete and key lookup through the single
 * DepartmentsTable.Instance. For queries, counts and exports, a null or blank string where-clause
 * becomes a null filter, while DeleteRecords just returns. The column accessors depend on the
 * column order in the definition: ID0 at index 0 and Name at index 1.
 */
using System;
using System.Collections;
using System.Reflection;

using BaseClasses;
using BaseClasses.Data;

using JobApplication.Data;

namespace JobApplication.Business
{
	#pragma warning disable 1591

	
	[System.Serializable()]
	public class BaseDepartmentsTable : PrimaryKeyTable
	{
		
		/// <summary>
		/// Field initializers run before the constructor body, so this string is already set when
		/// the constructor calls Initialize to parse it.
		/// </summary>
		private readonly string TableDefinitionString = DepartmentsDefinition.GetXMLString();
		
		protected BaseDepartmentsTable()
		{
			this.Initialize();
		}

		/// <summary>
		/// The steps run in a required order. TableDefinition must exist before
		/// InitializeTableDefinition fills it, the adapter must exist before its AdapterMetaData is
		/// copied, and the CodeName assignments come last because the column accessors read the
		/// filled ColumnList.
		/// </summary>
		protected virtual void Initialize()
		{
			XmlTableDefinition xmlDef = new XmlTableDefinition(TableDefinitionString);
			this.TableDefinition = new TableDefinition();
			// CreateQualifiedName puts the type first, giving
			// "JobApplication.Business.DepartmentsTable, JobApplication.Business".
			this.TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName(
				"JobApplication.Business", 
				"JobApplication.Business.DepartmentsTable");
			xmlDef.InitializeTableDefinition(this.TableDefinition);
	
			this.ConnectionName = xmlDef.GetConnectionName();
			this.RecordClassName = System.Reflection.Assembly.CreateQualifiedName(
				"JobApplication.Business", 
				"JobApplication.Business.DepartmentsRecord");        
			
				
			this.ApplicationName = "JobApplication";
			this.DataAdapter = new DepartmentsSqlTable();

			((DepartmentsSqlTable)DataAdapter).ConnectionName = this.ConnectionName;
			TableDefinition.AdapterMetaData = DataAdapter.AdapterMetaData;

			ID0Column.CodeName = "ID0";
			NameColumn.CodeName = "Name";

		}
		
		public NumberColumn ID0Column
		{
			get
			{
				// If the definition lists a different column type at index 0, this cast throws
				// InvalidCastException.
				return ((NumberColumn)(base.TableDefinition.ColumnList[0]));
			}
		}
		
		/// <summary>
		/// Static shortcut that reads the column from the singleton, so callers need no table
		/// instance.
		/// </summary>
		public static NumberColumn ID0
		{
			get
			{
				return DepartmentsTable.Instance.ID0Column;
			}
		}
		
		public StringColumn NameColumn
		{
			get
			{
				return ((StringColumn)(base.TableDefinition.ColumnList[1]));
			}
		}
		
		public static StringColumn Name
		{
			get
			{
				return DepartmentsTable.Instance.NameColumn;
			}
		}
		
		public static DepartmentsRecord[] GetRecords(string where)
		{
			// With no paging given, the first page is read at the largest batch size.
			return GetRecords(where, null,  BaseTable.MIN_PAGE_NUMBER,  BaseTable.MAX_BATCH_SIZE);
		}
		
		public static DepartmentsRecord[] GetRecords(string where, OrderBy orderBy)
		{
			return GetRecords(where, orderBy,  BaseTable.MIN_PAGE_NUMBER,  BaseTable.MAX_BATCH_SIZE);
		}

		// Get records using a Where clause
		public static DepartmentsRecord[] GetRecords(string where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			SqlFilter filter = null;
			// A where-clause of only spaces trims to "" and is treated like null, so no SqlFilter
			// is built.
			if (where != null && !where.Trim().Equals(""))
			{
				filter = new SqlFilter(where);
			}
			ArrayList recList = DepartmentsTable.Instance.GetRecordList(filter, orderBy, pageIndex, pageSize);
			// ToArray with the record type yields a typed array that can be cast, and it throws if
			// any element is of another type.
			return (DepartmentsRecord[])recList.ToArray(Type.GetType("JobApplication.Business.DepartmentsRecord"));
		}
		// Get records using a Where clause
		public static DepartmentsRecord[] GetRecords(WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			// The where-clause is dereferenced directly, so it must not be null here, unlike the
			// string overload.
			ArrayList recList = DepartmentsTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);
			return (DepartmentsRecord[])recList.ToArray(Type.GetType("JobApplication.Business.DepartmentsRecord"));
		}


		public static int GetRecordCount(string where)
		{
			SqlFilter filter = null;
			if (where != null && !where.Trim().Equals(""))
			{
				filter = new SqlFilter(where);
			}
			// The count from GetRecordListCount is cast to int, and no ordering is passed.
			return (int)DepartmentsTable.Instance.GetRecordListCount(filter, null);
		}


		public static int GetRecordCount(WhereClause where)
		{
			return (int)DepartmentsTable.Instance.GetRecordListCount(where.GetFilter(), null);
		}


		public static DepartmentsRecord GetRecord(string where)
		{
			OrderBy orderBy = null;

			return GetRecord(where, orderBy);
		}

		
		public static DepartmentsRecord GetRecord(string where, OrderBy orderBy)
		{
			SqlFilter filter = null;
			if (where != null && !where.Trim().Equals(""))
			{
				filter = new SqlFilter(where);
			}
			// Only the first page at the minimum batch size is fetched. The first match in orderBy
			// order is returned, or null when nothing matches.
			ArrayList recList = DepartmentsTable.Instance.GetRecordList(filter, orderBy,  BaseTable.MIN_PAGE_NUMBER,  BaseTable.MIN_BATCH_SIZE);
			DepartmentsRecord theRec = null;
			if (recList.Count > 0)
			{
				theRec = (DepartmentsRecord)recList[0];
			}
			return theRec;
		}
		   
		   
		public static string[] GetValues(BaseColumn col, WhereClause where, OrderBy orderBy, int maxItems)
		{	
			
			SqlBuilderColumnSelection columns = new SqlBuilderColumnSelection(false, true);
			columns.AddColumn(col);
			// maxItems is used as the page size of the first page, so it caps how many values come
			// back.
			return DepartmentsTable.Instance.GetColumnValues(columns, where.GetFilter(), orderBy, BaseTable.MIN_PAGE_NUMBER, maxItems);
		}
		
		public static System.Data.DataTable GetDataTable(string where)
		{
			DepartmentsRecord[] recs = GetRecords(where);
			return DepartmentsTable.Instance.CreateDataTable(recs, null);
		}
		
		public static System.Data.DataTable GetDataTable(string where, OrderBy orderBy)
		{
			DepartmentsRecord[] recs = GetRecords(where, orderBy);
			return DepartmentsTable.Instance.CreateDataTable(recs, null);
		}
		
		public static System.Data.DataTable GetDataTable(string where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			DepartmentsRecord[] recs = GetRecords(where, orderBy, pageIndex, pageSize);
			return DepartmentsTable.Instance.CreateDataTable(recs, null);
		}
		

	
		public static void DeleteRecords(string where)
		{
			// A null or blank clause returns without deleting, so a missing filter never reaches
			// DeleteRecordList.
			if (where == null || where.Trim().Equals(""))
			{
				return;
			}
			SqlFilter filter = new SqlFilter(where);
			DepartmentsTable.Instance.DeleteRecordList(filter);
		}
		
		public static string Export(string where)
		{	
			SqlFilter filter = null;
			if (where != null && !where.Trim().Equals(""))
			{
				filter = new SqlFilter(where);
			}

			return DepartmentsTable.Instance.ExportRecordData(filter);
		}
		

		
		public static string Export(WhereClause where)
		{	
			BaseFilter filter = null;
			// This overload accepts a null clause and passes a null filter on to the export.
			if (where != null)
			{
				filter = where.GetFilter();
			}

			return DepartmentsTable.Instance.ExportRecordData(filter);
		}
		
		
		public static string GetSum(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{	
			
			SqlBuilderColumnSelection columns = new SqlBuilderColumnSelection(false, false);
			columns.AddColumn(col, SqlBuilderColumnOperation.OperationType.Sum);
			return DepartmentsTable.Instance.GetColumnStatistics(columns, where.GetFilter(), orderBy, pageIndex, pageSize);
		}
		
		public static string GetCount(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{	
			
			SqlBuilderColumnSelection columns = new SqlBuilderColumnSelection(false, false);
			columns.AddColumn(col, SqlBuilderColumnOperation.OperationType.Count);
			return DepartmentsTable.Instance.GetColumnStatistics(columns, where.GetFilter(), orderBy, pageIndex, pageSize);
		}
		
		
		public static BaseColumn[] GetColumns()
		{
			return DepartmentsTable.Instance.TableDefinition.Columns;
		}
	
	
		public static ColumnList GetColumnList()
		{
			return DepartmentsTable.Instance.TableDefinition.ColumnList;
		}
		
	
		public static IRecord CreateNewRecord()
		{
			return DepartmentsTable.Instance.CreateRecord();
		}
		public static IRecord CreateNewRecord(string tempId)
		{
			return DepartmentsTable.Instance.CreateRecord(tempId);
		}
		
	
		public static bool isReadOnlyColumn(String columnName)
		{
			BaseColumn column = GetColumn(columnName);
			// A name that matches no column counts as read-only.
			return (column == null || column.IsValuesReadOnly);
		}	
		
		public static BaseColumn GetColumn(string uniqueColumnName)
		{
			BaseColumn column = DepartmentsTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);

			return column;
		}
		

		// Get a record and fill it with data.
		public static DepartmentsRecord GetRecord(string id, bool bMutable)
		{
			return (DepartmentsRecord)DepartmentsTable.Instance.GetRecordData(id, bMutable);
		}

		// Get a record and fill it with data.
		public static DepartmentsRecord GetRecord(BaseClasses.Data.KeyValue id, 
			bool bMutable)
		{
			return (DepartmentsRecord)DepartmentsTable.Instance.GetRecordData(id, 
				bMutable);
		}
		
		public  KeyValue NewRecord(
			string NameValue)
		{
			// Only Name is set, and the key is read with GetID after Create has run.
			IPrimaryKeyRecord rec = (IPrimaryKeyRecord)CreateRecord();
			
			rec.SetString(NameValue, NameColumn);

			rec.Create();
			return rec.GetID();
		}
			
		// Delete a record.
		public static void DeleteRecord(BaseClasses.Data.KeyValue kv)
		{
			DepartmentsTable.Instance.DeleteOneRecord(kv);
		}

		public static bool DoesRecordExist(BaseClasses.Data.KeyValue kv)
		{
			// Any exception while loading the record is reported as false, whatever its cause. The
			// record is loaded read-only and then discarded.
			bool exists = true;
			try
			{
				DepartmentsTable.GetRecord(kv, false);
			}
			catch (Exception)
			{
				exists = false;
			}
			return exists;
		}

		// Gets the primary key columns of the table.
		public static ColumnList GetPrimaryKeyColumns()
		{
			// Returns null when the definition has no primary key.
			if (DepartmentsTable.Instance.TableDefinition.PrimaryKey != null)
			{
				return DepartmentsTable.Instance.TableDefinition.PrimaryKey.Columns;
			}
			return null;
		}
		// Gets the key from an array of values or from a string of the form <v1>:<v2>:...:<vn>
		public static KeyValue GetKeyValue(object key)
		{
			KeyValue kv = null;
			// With no primary key, kv stays null and null is returned.
			if (DepartmentsTable.Instance.TableDefinition.PrimaryKey != null)
			{
				bool isCompositeKey = false;

				isCompositeKey = DepartmentsTable.Instance.TableDefinition.PrimaryKey.IsCompositeKey;
				// Array values are matched to key columns by position. For example, {5, "A"} with
				// key columns C1 and C2 gives C1=5 and C2=A. An array shorter than the key column
				// list makes GetValue throw IndexOutOfRangeException.
				if (isCompositeKey && key.GetType().IsArray)
				{
					kv = new KeyValue();
					Array keyValues = (Array)key;
					if (keyValues != null)
					{
						int numKeys = keyValues.Length;
						ColumnList keyColumns = DepartmentsTable.Instance.TableDefinition.PrimaryKey.Columns;
						int index = 0;
						foreach (BaseColumn col in keyColumns)
						{
							string paramVal = keyValues.GetValue(index).ToString();
							// Views are keyed by each column's UniqueName and tables by its
							// InternalName.
							if (DepartmentsTable.Instance.TableDefinition.TableType == TableDefinition.TableTypes.View)
							{
								kv.AddElement(col.UniqueName, paramVal);
							}
							else
							{
								kv.AddElement(col.InternalName, paramVal);
							}
							index++;
						}
					}
				}
				else
				{
					// Single-column keys, and composite keys given as a string, are parsed from
					// the key's ToString form, which is null-checked only through key.GetType
					// above.
					kv = DepartmentsTable.Instance.TableDefinition.PrimaryKey.ParseValue(key.ToString());
				}
			}
			return kv;
		}
	}
}
