using System;
using System.ComponentModel;
using System.Data.OleDb;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace JobApplication.Business
{
	/// <summary>
	/// The generated superclass for the <see cref="EducationRecord"></see> class.
	/// </summary>
	/// <remarks>
	/// This class is not intended to be instantiated directly.
	/// To obtain an instance of this class, use the methods of the <see cref="EducationTable"></see> class.
	/// Do not modify this class. Any changes you make will be lost.
	/// The EducationRecord class is derived from this class.
	/// </remarks>
	/// <seealso cref="EducationTable"></seealso>
	public class BaseEducationRecord : PrimaryKeyRecord
	{
		/// <summary>
		/// Every accessor in this class reads and writes columns through this one shared table
		/// instance, so all records of this type use the same column definitions.
		/// </summary>
		public static readonly EducationTable TableUtils = EducationTable.Instance;
		
		/// <summary>
		/// Creates a new record and marks it a new.
		/// </summary>
		/// <remarks>
		/// Use the constructor to create a new record in-memory. Once created, be sure to set its
		/// field values and then call <see cref="BaseClasses.Data.BaseRecord.Save"></see> to commit
		/// the new record to the underlying database.
		/// </remarks>
		protected BaseEducationRecord() : base(TableUtils)
		{
		}
	
		/// <summary>
		/// Used internally by the Save method.
		/// </summary>
		protected BaseEducationRecord(PrimaryKeyRecord record ) : base(record, TableUtils)
		{
		}
		
		#region Convenience methods to get field values by name.
		// the following methods have been created since some limitations of the early Visual Basic
		// data-aware controls make it useful to get the column values directly as objects.

		/// <summary>
		/// Return the value associated with the column: ID0
		/// </summary>
		public ColumnValue GetID0Value()
		{
			// Returns the raw column value without converting it. Callers can check it for null
			// before converting, which the typed getters below do not do.
			return GetValue(TableUtils.ID0Column);
		}
		
		/// <summary>
		/// Return the value associated with the column: ID0, as a <see cref="System.Int32"></see>
		/// </summary>
		public System.Int32 GetID0FieldValue()
		{
			// Converts whatever is stored to Int32. When the field may be unset, check
			// ID0Specified first.
			return GetValue(TableUtils.ID0Column).ToInt32();
		}
	
		/// <summary>
		/// Return the value associated with the column: ApplicationID
		/// </summary>
		public ColumnValue GetApplicationIDValue()
		{
			return GetValue(TableUtils.ApplicationIDColumn);
		}
		
		/// <summary>
		/// Return the value associated with the column: ApplicationID, as a <see cref="System.Int32"></see>
		/// </summary>
		public System.Int32 GetApplicationIDFieldValue()
		{
			return GetValue(TableUtils.ApplicationIDColumn).ToInt32();
		}
	
		/// <summary>
		/// Set the value of this record's ApplicationID field.
		/// </summary>
		public void SetApplicationIDFieldValue(ColumnValue val)
		{
			// Stores the given column value as it is, with no conversion.
			SetValue(val, TableUtils.ApplicationIDColumn);
		}
	
		/// <summary>
		/// Set the value of this record's ApplicationID field.
		/// </summary>
		public void SetApplicationIDFieldValue(string val)
		{
			// Numeric and date columns take strings through SetString. Text columns instead wrap
			// the string in a ColumnValue, as in SetSchoolNameFieldValue. Keep this split when
			// adding overloads for new columns.
			SetString(val, TableUtils.ApplicationIDColumn);
		}
		/// <summary>
		/// ApplicationID is read back as Int32, but these overloads accept double, decimal and
		/// long. The value is wrapped as given, and conversion happens only when it is read through
		/// ToInt32.
		/// </summary>
		public void SetApplicationIDFieldValue(double val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.ApplicationIDColumn);
		}
		public void SetApplicationIDFieldValue(decimal val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.ApplicationIDColumn);
		}
		public void SetApplicationIDFieldValue(long val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.ApplicationIDColumn);
		}
	
		/// <summary>
		/// Return the value associated with the column: SchoolName
		/// </summary>
		public ColumnValue GetSchoolNameValue()
		{
			return GetValue(TableUtils.SchoolNameColumn);
		}
		
		/// <summary>
		/// Return the value associated with the column: SchoolName, as a <see cref="System.String"></see>
		/// </summary>
		public string GetSchoolNameFieldValue()
		{
			return GetValue(TableUtils.SchoolNameColumn).ToString();
		}
	
		/// <summary>
		/// Set the value of this record's SchoolName field.
		/// </summary>
		public void SetSchoolNameFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.SchoolNameColumn);
		}
	
		/// <summary>
		/// A text column stores the string directly in a ColumnValue rather than going through
		/// SetString.
		/// </summary>
		public void SetSchoolNameFieldValue(string val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.SchoolNameColumn);
		}
	
		/// <summary>
		/// Return the value associated with the column: SchoolLocation
		/// </summary>
		public ColumnValue GetSchoolLocationValue()
		{
			return GetValue(TableUtils.SchoolLocationColumn);
		}
		
		/// <summary>
		/// Return the value associated with the column: SchoolLocation, as a <see cref="System.String"></see>
		/// </summary>
		public string GetSchoolLocationFieldValue()
		{
			return GetValue(TableUtils.SchoolLocationColumn).ToString();
		}
	
		/// <summary>
		/// Set the value of this record's SchoolLocation field.
		/// </summary>
		public void SetSchoolLocationFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.SchoolLocationColumn);
		}
	
		public void SetSchoolLocationFieldValue(string val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.SchoolLocationColumn);
		}
	
		/// <summary>
		/// Return the value associated with the column: AttendedFrom
		/// </summary>
		public ColumnValue GetAttendedFromValue()
		{
			return GetValue(TableUtils.AttendedFromColumn);
		}
		
		/// <summary>
		/// Return the value associated with the column: AttendedFrom, as a <see cref="System.DateTime"></see>
		/// </summary>
		public System.DateTime GetAttendedFromFieldValue()
		{
			// A DateTime getter returns the converted value even when no date is stored. Check
			// AttendedFromSpecified to tell an unset date apart from a real one.
			return GetValue(TableUtils.AttendedFromColumn).ToDateTime();
		}
	
		/// <summary>
		/// Set the value of this record's AttendedFrom field.
		/// </summary>
		public void SetAttendedFromFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.AttendedFromColumn);
		}
	
		/// <summary>
		/// Set the value of this record's AttendedFrom field.
		/// </summary>
		public void SetAttendedFromFieldValue(string val)
		{
			// Date strings go through SetString, like the numeric columns. Use the DateTime
			// overload when a typed value is already at hand.
			SetString(val, TableUtils.AttendedFromColumn);
		}
		public void SetAttendedFromFieldValue(System.DateTime val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.AttendedFromColumn);
		}
	
		/// <summary>
		/// Return the value associated with the column: AttendedTo
		/// </summary>
		public ColumnValue GetAttendedToValue()
		{
			return GetValue(TableUtils.AttendedToColumn);
		}
		
		/// <summary>
		/// Return the value associated with the column: AttendedTo, as a <see cref="System.DateTime"></see>
		/// </summary>
		public System.DateTime GetAttendedToFieldValue()
		{
			return GetValue(TableUtils.AttendedToColumn).ToDateTime();
		}
	
		/// <summary>
		/// Set the value of this record's AttendedTo field.
		/// </summary>
		public void SetAttendedToFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.AttendedToColumn);
		}
	
		/// <summary>
		/// Set the value of this record's AttendedTo field.
		/// </summary>
		public void SetAttendedToFieldValue(string val)
		{
			SetString(val, TableUtils.AttendedToColumn);
		}
		public void SetAttendedToFieldValue(System.DateTime val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.AttendedToColumn);
		}
	
		/// <summary>
		/// Return the value associated with the column: CreditHoursCompleted
		/// </summary>
		public ColumnValue GetCreditHoursCompletedValue()
		{
			return GetValue(TableUtils.CreditHoursCompletedColumn);
		}
		
		/// <summary>
		/// Return the value associated with the column: CreditHoursCompleted, as a <see cref="System.Double"></see>
		/// </summary>
		public System.Double GetCreditHoursCompletedFieldValue()
		{
			// Credit hours are held as a double, so fractional hours such as 12.5 are kept. The
			// decimal and long setters below wrap their input without rounding.
			return GetValue(TableUtils.CreditHoursCompletedColumn).ToDouble();
		}
	
		/// <summary>
		/// Set the value of this record's CreditHoursCompleted field.
		/// </summary>
		public void SetCreditHoursCompletedFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.CreditHoursCompletedColumn);
		}
	
		/// <summary>
		/// Set the value of this record's CreditHoursCompleted field.
		/// </summary>
		public void SetCreditHoursCompletedFieldValue(string val)
		{
			SetString(val, TableUtils.CreditHoursCompletedColumn);
		}
		/// <summary>
		/// This overload wraps the double unchanged. Together with the decimal and long overloads,
		/// it lets callers pass any numeric type without casting first.
		/// </summary>
		public void SetCreditHoursCompletedFieldValue(double val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.CreditHoursCompletedColumn);
		}
		public void SetCreditHoursCompletedFieldValue(decimal val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.CreditHoursCompletedColumn);
		}
		public void SetCreditHoursCompletedFieldValue(long val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.CreditHoursCompletedColumn);
		}
	
		/// <summary>
		/// Return the value associated with the column: Graduate
		/// </summary>
		public ColumnValue GetGraduateValue()
		{
			return GetValue(TableUtils.GraduateColumn);
		}
		
		/// <summary>
		/// Return the value associated with the column: Graduate, as a <see cref="System.String"></see>
		/// </summary>
		public string GetGraduateFieldValue()
		{
			// Graduate is a text column, not a boolean. Whatever string was stored comes back
			// unchanged.
			return GetValue(TableUtils.GraduateColumn).ToString();
		}
	
		/// <summary>
		/// Set the value of this record's Graduate field.
		/// </summary>
		public void SetGraduateFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.GraduateColumn);
		}
	
		public void SetGraduateFieldValue(string val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.GraduateColumn);
		}
	
		/// <summary>
		/// Return the value associated with the column: Major
		/// </summary>
		public ColumnValue GetMajorValue()
		{
			return GetValue(TableUtils.MajorColumn);
		}
		
		/// <summary>
		/// Return the value associated with the column: Major, as a <see cref="System.String"></see>
		/// </summary>
		public string GetMajorFieldValue()
		{
			return GetValue(TableUtils.MajorColumn).ToString();
		}
	
		/// <summary>
		/// Set the value of this record's Major field.
		/// </summary>
		public void SetMajorFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.MajorColumn);
		}
	
		public void SetMajorFieldValue(string val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.MajorColumn);
		}
	
		/// <summary>
		/// Return the value associated with the column: Minor
		/// </summary>
		public ColumnValue GetMinorValue()
		{
			return GetValue(TableUtils.MinorColumn);
		}
		
		/// <summary>
		/// Return the value associated with the column: Minor, as a <see cref="System.String"></see>
		/// </summary>
		public string GetMinorFieldValue()
		{
			return GetValue(TableUtils.MinorColumn).ToString();
		}
	
		/// <summary>
		/// Set the value of this record's Minor field.
		/// </summary>
		public void SetMinorFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.MinorColumn);
		}
	
		public void SetMinorFieldValue(string val)
		{
			ColumnValue cv = new ColumnValue(val);
			SetValue(cv, TableUtils.MinorColumn);
		}
	
	
		#endregion
	
		#region Field Value Properties
	
		/// <summary>
		/// Gets or sets the value associated with the column: ID0
		/// </summary>
		public System.Int32 ID0
		{
			get
			{
				return GetValue(TableUtils.ID0Column).ToInt32();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.ID0Column);				
			}
		}
	
		/// <summary>
		/// Determines whether the associated ID0 field value has been set.
		/// </summary>
		public bool ID0Specified
		{
			// True only when a value object exists and is not a database null. Every *Specified
			// property uses this same two-part test.
			get {
				ColumnValue cv = GetValue(TableUtils.ID0Column);
				// Checking for null before IsNull keeps this property from failing when GetValue
				// returns no value object.
				return cv != null && !cv.IsNull;
			}
		}			

		/// <summary>
		/// Returns the column's declared default as a string, not as Int32. Callers must convert it
		/// themselves. The same holds for every *Default property below.
		/// </summary>
		public string ID0Default
		{
			get { return TableUtils.ID0Column.DefaultValue; }
		}
	
		/// <summary>
		/// Gets or sets the value associated with the column: ApplicationID
		/// </summary>
		public System.Int32 ApplicationID
		{
			get
			{
				return GetValue(TableUtils.ApplicationIDColumn).ToInt32();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.ApplicationIDColumn);				
			}
		}
	
		/// <summary>
		/// Determines whether the associated ApplicationID field value has been set.
		/// </summary>
		public bool ApplicationIDSpecified
		{
			get {
				ColumnValue cv = GetValue(TableUtils.ApplicationIDColumn);
				return cv != null && !cv.IsNull;
			}
		}			

		public string ApplicationIDDefault
		{
			get { return TableUtils.ApplicationIDColumn.DefaultValue; }
		}
	
		/// <summary>
		/// Gets or sets the value associated with the column: SchoolName
		/// </summary>
		public System.String SchoolName
		{
			get
			{
				return GetValue(TableUtils.SchoolNameColumn).ToString();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.SchoolNameColumn);				
			}
		}
	
		/// <summary>
		/// Determines whether the associated SchoolName field value has been set.
		/// </summary>
		public bool SchoolNameSpecified
		{
			get {
				ColumnValue cv = GetValue(TableUtils.SchoolNameColumn);
				return cv != null && !cv.IsNull;
			}
		}			

		public string SchoolNameDefault
		{
			get { return TableUtils.SchoolNameColumn.DefaultValue; }
		}
	
		/// <summary>
		/// Gets or sets the value associated with the column: SchoolLocation
		/// </summary>
		public System.String SchoolLocation
		{
			get
			{
				return GetValue(TableUtils.SchoolLocationColumn).ToString();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.SchoolLocationColumn);				
			}
		}
	
		/// <summary>
		/// Determines whether the associated SchoolLocation field value has been set.
		/// </summary>
		public bool SchoolLocationSpecified
		{
			get {
				ColumnValue cv = GetValue(TableUtils.SchoolLocationColumn);
				return cv != null && !cv.IsNull;
			}
		}			

		public string SchoolLocationDefault
		{
			get { return TableUtils.SchoolLocationColumn.DefaultValue; }
		}
	
		/// <summary>
		/// Gets or sets the value associated with the column: AttendedFrom
		/// </summary>
		public System.DateTime AttendedFrom
		{
			get
			{
				return GetValue(TableUtils.AttendedFromColumn).ToDateTime();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.AttendedFromColumn);				
			}
		}
	
		/// <summary>
		/// Determines whether the associated AttendedFrom field value has been set.
		/// </summary>
		public bool AttendedFromSpecified
		{
			get {
				ColumnValue cv = GetValue(TableUtils.AttendedFromColumn);
				return cv != null && !cv.IsNull;
			}
		}			

		public string AttendedFromDefault
		{
			get { return TableUtils.AttendedFromColumn.DefaultValue; }
		}
	
		/// <summary>
		/// Gets or sets the value associated with the column: AttendedTo
		/// </summary>
		public System.DateTime AttendedTo
		{
			get
			{
				return GetValue(TableUtils.AttendedToColumn).ToDateTime();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.AttendedToColumn);				
			}
		}
	
		/// <summary>
		/// Determines whether the associated AttendedTo field value has been set.
		/// </summary>
		public bool AttendedToSpecified
		{
			get {
				ColumnValue cv = GetValue(TableUtils.AttendedToColumn);
				return cv != null && !cv.IsNull;
			}
		}			

		public string AttendedToDefault
		{
			get { return TableUtils.AttendedToColumn.DefaultValue; }
		}
	
		/// <summary>
		/// Gets or sets the value associated with the column: CreditHoursCompleted
		/// </summary>
		public System.Double CreditHoursCompleted
		{
			get
			{
				return GetValue(TableUtils.CreditHoursCompletedColumn).ToDouble();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.CreditHoursCompletedColumn);				
			}
		}
	
		/// <summary>
		/// Determines whether the associated CreditHoursCompleted field value has been set.
		/// </summary>
		public bool CreditHoursCompletedSpecified
		{
			get {
				ColumnValue cv = GetValue(TableUtils.CreditHoursCompletedColumn);
				return cv != null && !cv.IsNull;
			}
		}			

		public string CreditHoursCompletedDefault
		{
			get { return TableUtils.CreditHoursCompletedColumn.DefaultValue; }
		}
	
		/// <summary>
		/// Gets or sets the value associated with the column: Graduate
		/// </summary>
		public System.String Graduate
		{
			get
			{
				return GetValue(TableUtils.GraduateColumn).ToString();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.GraduateColumn);				
			}
		}
	
		/// <summary>
		/// Determines whether the associated Graduate field value has been set.
		/// </summary>
		public bool GraduateSpecified
		{
			get {
				ColumnValue cv = GetValue(TableUtils.GraduateColumn);
				return cv != null && !cv.IsNull;
			}
		}			

		public string GraduateDefault
		{
			get { return TableUtils.GraduateColumn.DefaultValue; }
		}
	
		/// <summary>
		/// Gets or sets the value associated with the column: Major
		/// </summary>
		public System.String Major
		{
			get
			{
				return GetValue(TableUtils.MajorColumn).ToString();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.MajorColumn);				
			}
		}
	
		/// <summary>
		/// Determines whether the associated Major field value has been set.
		/// </summary>
		public bool MajorSpecified
		{
			get {
				ColumnValue cv = GetValue(TableUtils.MajorColumn);
				return cv != null && !cv.IsNull;
			}
		}			

		public string MajorDefault
		{
			get { return TableUtils.MajorColumn.DefaultValue; }
		}
	
		/// <summary>
		/// Gets or sets the value associated with the column: Minor
		/// </summary>
		public System.String Minor
		{
			get
			{
				return GetValue(TableUtils.MinorColumn).ToString();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.MinorColumn);				
			}
		}
	
		/// <summary>
		/// Determines whether the associated Minor field value has been set.
		/// </summary>
		public bool MinorSpecified
		{
			get {
				ColumnValue cv = GetValue(TableUtils.MinorColumn);
				return cv != null && !cv.IsNull;
			}
		}			

		public string MinorDefault
		{
			get { return TableUtils.MinorColumn.DefaultValue; }
		}
	
		#endregion
	} // end of BaseEducationRecord class
	
} // end of namespace
