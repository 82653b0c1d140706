/*
 * Wraps one row of the employment history table as a typed record. Each column has a raw
 * ColumnValue getter, a converting getter, overloaded setters, and a property trio of value,
 * Specified flag and Default. Every accessor finds its column through the shared static
 * TableUtils, so all records of this type address the same column objects. Values are read and
 * written only through the base GetValue, SetValue and SetString methods. This class keeps no
 * state of its own.
 */
using System;
using System.Data;

using BaseClasses.Data;

using JobApplication.Business;

namespace JobApplication.Business
{
	#region "BaseEmploymentHistoryRecord Class"

	/// <summary>
	/// The BaseEmploymentHistoryRecord type implements the CRecord interface.
	///    This is the base type for the EmploymentHistoryRecord.  
	///    See the base type, PrimaryKeyRecord, for more information.
	/// </summary>
	public class BaseEmploymentHistoryRecord  : PrimaryKeyRecord 
	{

#region "Constructors / Initialization"

		/// <summary>
		/// The base constructor receives TableUtils, tying a new record to the employment history
		/// table's column definitions. Being static readonly, TableUtils is already initialized
		/// before any instance constructor runs.
		/// </summary>
		protected BaseEmploymentHistoryRecord() : 
				base(BaseEmploymentHistoryRecord.TableUtils)
		{
		}

		/// <summary>
		/// Builds a record from an existing PrimaryKeyRecord together with this table's definition.
		/// What is taken over from the passed record is decided by the base constructor.
		/// </summary>
		protected BaseEmploymentHistoryRecord(PrimaryKeyRecord record) : 
				base(record, BaseEmploymentHistoryRecord.TableUtils)
		{
		}
#endregion

	#region "GetValue/SetValue methods"

		/// <summary>
		/// Returns the stored ColumnValue itself, unconverted, so callers can inspect it (for
		/// example its IsNull flag) before choosing a typed read.
		/// </summary>
		public ColumnValue GetID0Value()
		{
			return this.GetValue(TableUtils.ID0Column);
		}
	
		/// <summary>
		/// Typed counterpart of GetID0Value: the same lookup followed by ToInt32. The FieldValue
		/// getters of the other columns follow this pattern with ToString or ToDateTime.
		/// </summary>
		public int GetID0FieldValue()
		{
			return this.GetValue(TableUtils.ID0Column).ToInt32();
		}

		public ColumnValue GetApplicantIDValue()
		{
			return this.GetValue(TableUtils.ApplicantIDColumn);
		}
	
		public int GetApplicantIDFieldValue()
		{
			return this.GetValue(TableUtils.ApplicantIDColumn).ToInt32();
		}

		/// <summary>
		/// Stores the given ColumnValue as is in the ApplicantID column. The overloads below reach
		/// the same column either by wrapping a number in a new ColumnValue or, for strings,
		/// through SetString.
		/// </summary>
		public void SetApplicantIDFieldValue(ColumnValue val)
		{
			this.SetValue(val, TableUtils.ApplicantIDColumn);
		}

		/// <summary>
		/// A string goes through the base SetString instead of being wrapped directly, unlike the
		/// EmployerName, EmployerLocation and JobTitle string setters. How the text becomes a value
		/// for this integer column is therefore left to SetString.
		/// </summary>
		public void SetApplicantIDFieldValue(string val)
		{
			this.SetString(val, TableUtils.ApplicantIDColumn);
		}

		/// <summary>
		/// The double, decimal and long overloads each wrap the number in a ColumnValue and store
		/// it. For example, passing 42L stores 42, and GetApplicantIDFieldValue later returns it
		/// through ToInt32.
		/// </summary>
		public void SetApplicantIDFieldValue(double val)
		{
			ColumnValue cv = new ColumnValue(val);
			this.SetValue(cv, TableUtils.ApplicantIDColumn);
		}

		public void SetApplicantIDFieldValue(decimal val)
		{
			ColumnValue cv = new ColumnValue(val);
			this.SetValue(cv, TableUtils.ApplicantIDColumn);
		}

		public void SetApplicantIDFieldValue(long val)
		{
			ColumnValue cv = new ColumnValue(val);
			this.SetValue(cv, TableUtils.ApplicantIDColumn);
		}

		public ColumnValue GetEmployerNameValue()
		{
			return this.GetValue(TableUtils.EmployerNameColumn);
		}
	
		public string GetEmployerNameFieldValue()
		{
			return this.GetValue(TableUtils.EmployerNameColumn).ToString();
		}

		public void SetEmployerNameFieldValue(ColumnValue val)
		{
			this.SetValue(val, TableUtils.EmployerNameColumn);
		}

		/// <summary>
		/// For this text column a string is wrapped directly in a ColumnValue, with no SetString
		/// step in between.
		/// </summary>
		public void SetEmployerNameFieldValue(string val)
		{
			ColumnValue cv = new ColumnValue(val);
			this.SetValue(cv, TableUtils.EmployerNameColumn);
		}

		public ColumnValue GetEmployerLocationValue()
		{
			return this.GetValue(TableUtils.EmployerLocationColumn);
		}
	
		public string GetEmployerLocationFieldValue()
		{
			return this.GetValue(TableUtils.EmployerLocationColumn).ToString();
		}

		public void SetEmployerLocationFieldValue(ColumnValue val)
		{
			this.SetValue(val, TableUtils.EmployerLocationColumn);
		}

		public void SetEmployerLocationFieldValue(string val)
		{
			ColumnValue cv = new ColumnValue(val);
			this.SetValue(cv, TableUtils.EmployerLocationColumn);
		}

		public ColumnValue GetDateStartedValue()
		{
			return this.GetValue(TableUtils.DateStartedColumn);
		}
	
		public DateTime GetDateStartedFieldValue()
		{
			return this.GetValue(TableUtils.DateStartedColumn).ToDateTime();
		}

		public void SetDateStartedFieldValue(ColumnValue val)
		{
			this.SetValue(val, TableUtils.DateStartedColumn);
		}

		/// <summary>
		/// As with ApplicantID, the string form of a start date is handed to SetString rather than
		/// built into a ColumnValue here.
		/// </summary>
		public void SetDateStartedFieldValue(string val)
		{
			this.SetString(val, TableUtils.DateStartedColumn);
		}

		/// <summary>
		/// A DateTime is wrapped in a ColumnValue as is; GetDateStartedFieldValue reads it back
		/// through ToDateTime.
		/// </summary>
		public void SetDateStartedFieldValue(DateTime val)
		{
			ColumnValue cv = new ColumnValue(val);
			this.SetValue(cv, TableUtils.DateStartedColumn);
		}

		public ColumnValue GetDateLeftValue()
		{
			return this.GetValue(TableUtils.DateLeftColumn);
		}
	
		public DateTime GetDateLeftFieldValue()
		{
			return this.GetValue(TableUtils.DateLeftColumn).ToDateTime();
		}

		public void SetDateLeftFieldValue(ColumnValue val)
		{
			this.SetValue(val, TableUtils.DateLeftColumn);
		}

		public void SetDateLeftFieldValue(string val)
		{
			this.SetString(val, TableUtils.DateLeftColumn);
		}

		public void SetDateLeftFieldValue(DateTime val)
		{
			ColumnValue cv = new ColumnValue(val);
			this.SetValue(cv, TableUtils.DateLeftColumn);
		}

		public ColumnValue GetJobTitleValue()
		{
			return this.GetValue(TableUtils.JobTitleColumn);
		}
	
		public string GetJobTitleFieldValue()
		{
			return this.GetValue(TableUtils.JobTitleColumn).ToString();
		}

		public void SetJobTitleFieldValue(ColumnValue val)
		{
			this.SetValue(val, TableUtils.JobTitleColumn);
		}

		public void SetJobTitleFieldValue(string val)
		{
			ColumnValue cv = new ColumnValue(val);
			this.SetValue(cv, TableUtils.JobTitleColumn);
		}
		#endregion

		#region "Convenience methods to get/set values of fields"

		/// <summary>
		/// ID0 has no SetFieldValue methods, but this property's setter still writes the column by
		/// wrapping the int in a ColumnValue. The getter converts with ToInt32, just like
		/// GetID0FieldValue.
		/// </summary>
		public int ID0
		{
			get
			{
				return this.GetValue(TableUtils.ID0Column).ToInt32();
			}
			set
			{
				ColumnValue cvalue = new ColumnValue(value);
				this.SetValue(cvalue, TableUtils.ID0Column);
			}
		}
	
		/// <summary>
		/// True only when GetValue returns a non-null ColumnValue whose IsNull is false. Each
		/// Specified property below applies the same test to its own column, so checking it before
		/// reading the typed property tells whether a value is present.
		/// </summary>
		public bool ID0Specified
		{
			get
			{
				ColumnValue cvalue = this.GetValue(TableUtils.ID0Column);
				if (cvalue == null || cvalue.IsNull)
				{
					return false;
				} 
				else
				{
					return true;
				}
			}
		}
				
		/// <summary>
		/// Reads the default from the column definition held by TableUtils, not from this record.
		/// It is therefore the same string for every record and does not change when values are
		/// set.
		/// </summary>
		public string ID0Default
		{
			get
			{
				return TableUtils.ID0Column.DefaultValue;
			}
		}

		public int ApplicantID
		{
			get
			{
				return this.GetValue(TableUtils.ApplicantIDColumn).ToInt32();
			}
			set
			{
				ColumnValue cvalue = new ColumnValue(value);
				this.SetValue(cvalue, TableUtils.ApplicantIDColumn);
			}
		}
	
		public bool ApplicantIDSpecified
		{
			get
			{
				ColumnValue cvalue = this.GetValue(TableUtils.ApplicantIDColumn);
				if (cvalue == null || cvalue.IsNull)
				{
					return false;
				} 
				else
				{
					return true;
				}
			}
		}
				
		public string ApplicantIDDefault
		{
			get
			{
				return TableUtils.ApplicantIDColumn.DefaultValue;
			}
		}

		public string EmployerName
		{
			get
			{
				return this.GetValue(TableUtils.EmployerNameColumn).ToString();
			}
			set
			{
				ColumnValue cvalue = new ColumnValue(value);
				this.SetValue(cvalue, TableUtils.EmployerNameColumn);
			}
		}
	
		public bool EmployerNameSpecified
		{
			get
			{
				ColumnValue cvalue = this.GetValue(TableUtils.EmployerNameColumn);
				if (cvalue == null || cvalue.IsNull)
				{
					return false;
				} 
				else
				{
					return true;
				}
			}
		}
				
		public string EmployerNameDefault
		{
			get
			{
				return TableUtils.EmployerNameColumn.DefaultValue;
			}
		}

		public string EmployerLocation
		{
			get
			{
				return this.GetValue(TableUtils.EmployerLocationColumn).ToString();
			}
			set
			{
				ColumnValue cvalue = new ColumnValue(value);
				this.SetValue(cvalue, TableUtils.EmployerLocationColumn);
			}
		}
	
		public bool EmployerLocationSpecified
		{
			get
			{
				ColumnValue cvalue = this.GetValue(TableUtils.EmployerLocationColumn);
				if (cvalue == null || cvalue.IsNull)
				{
					return false;
				} 
				else
				{
					return true;
				}
			}
		}
				
		public string EmployerLocationDefault
		{
			get
			{
				return TableUtils.EmployerLocationColumn.DefaultValue;
			}
		}

		public DateTime DateStarted
		{
			get
			{
				return this.GetValue(TableUtils.DateStartedColumn).ToDateTime();
			}
			set
			{
				ColumnValue cvalue = new ColumnValue(value);
				this.SetValue(cvalue, TableUtils.DateStartedColumn);
			}
		}
	
		public bool DateStartedSpecified
		{
			get
			{
				ColumnValue cvalue = this.GetValue(TableUtils.DateStartedColumn);
				if (cvalue == null || cvalue.IsNull)
				{
					return false;
				} 
				else
				{
					return true;
				}
			}
		}
				
		public string DateStartedDefault
		{
			get
			{
				return TableUtils.DateStartedColumn.DefaultValue;
			}
		}

		public DateTime DateLeft
		{
			get
			{
				return this.GetValue(TableUtils.DateLeftColumn).ToDateTime();
			}
			set
			{
				ColumnValue cvalue = new ColumnValue(value);
				this.SetValue(cvalue, TableUtils.DateLeftColumn);
			}
		}
	
		public bool DateLeftSpecified
		{
			get
			{
				ColumnValue cvalue = this.GetValue(TableUtils.DateLeftColumn);
				if (cvalue == null || cvalue.IsNull)
				{
					return false;
				} 
				else
				{
					return true;
				}
			}
		}
				
		public string DateLeftDefault
		{
			get
			{
				return TableUtils.DateLeftColumn.DefaultValue;
			}
		}

		public string JobTitle
		{
			get
			{
				return this.GetValue(TableUtils.JobTitleColumn).ToString();
			}
			set
			{
				ColumnValue cvalue = new ColumnValue(value);
				this.SetValue(cvalue, TableUtils.JobTitleColumn);
			}
		}
	
		public bool JobTitleSpecified
		{
			get
			{
				ColumnValue cvalue = this.GetValue(TableUtils.JobTitleColumn);
				if (cvalue == null || cvalue.IsNull)
				{
					return false;
				} 
				else
				{
					return true;
				}
			}
		}
				
		public string JobTitleDefault
		{
			get
			{
				return TableUtils.JobTitleColumn.DefaultValue;
			}
		}
		#endregion

		/// <summary>
		/// The single shared table instance whose column objects every accessor in this class uses
		/// to address values. It is initialized once per type, before the constructors above pass
		/// it to the base class.
		/// </summary>
		public static readonly EmploymentHistoryTable TableUtils = EmploymentHistoryTable.Instance;
	}
	#endregion
}
