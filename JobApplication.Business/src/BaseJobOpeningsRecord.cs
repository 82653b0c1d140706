namespace JobApplication.Business {
  using System;
  using System.Data;
  using BaseClasses.Data;
  using JobApplication.Data;

  /// <summary>
  /// The generated superclass for the <see cref="JobOpeningsRecord"/> class.
  /// </summary>
  /// <remarks>
  /// This class is not intended to be instantiated directly.  To obtain an instance of this record, use the methods found in the <see cref="JobOpeningsTable"/> class.
  /// </remarks>
  /// <seealso cref="JobOpeningsRecord"/>
  /// <seealso cref="JobApplication.Business.JobOpeningsTable"/>
  public class BaseJobOpeningsRecord : BaseClasses.Data.PrimaryKeyRecord {

    /// <summary>
    /// Every record shares the single TableUtils instance, so column lookups and defaults come from
    /// one table definition for all rows of this type.
    /// </summary>
    protected BaseJobOpeningsRecord() : base(TableUtils) { }
    /// <summary>
    /// Copies an existing primary-key record into this type while keeping it bound to the same
    /// shared table definition.
    /// </summary>
    protected BaseJobOpeningsRecord(BaseClasses.Data.PrimaryKeyRecord record) : base(record, TableUtils) { }

    #region Convenience methods to get/set values

      /// <summary>
      /// Gets the value of the ID0 field.
      /// </summary>
      /// <returns>
      /// A <see cref="System.Int32"/> containing the value of the ID0 field.  If the field is <see langword="null"/>, the property will return <see langword="0"/>.
      /// </returns>
      public int ID0 {
        get {
          // A null ID0 reads as 0 here, so a caller cannot tell a missing id from an id of 0
          // without checking ID0Specified.
          return this.GetValue(JobOpeningsRecord.TableUtils.ID0Column).ToInt32();
        }
        set {
          // Assigning through this setter always stores a non-null value, because an int cannot
          // carry null.
          this.SetValue(new BaseClasses.Data.ColumnValue(value), JobOpeningsRecord.TableUtils.ID0Column);
        }
      }

      /// <summary>
      /// This is the only shown member that tells a null or absent ID0 apart from a stored 0.
      /// </summary>
      public bool ID0Specified {
        get {
          BaseClasses.Data.ColumnValue val = this.GetValue(JobOpeningsRecord.TableUtils.ID0Column);
          // GetValue may return null as well as a ColumnValue whose IsNull is set, and both count
          // as not specified.
          return !(val == null || val.IsNull);
        }
      }

      /// <summary>
      /// Returns the column's declared default as text; it is not applied to the field by reading
      /// this property.
      /// </summary>
      public string ID0Default {
        get {
          return 
          JobOpeningsRecord.TableUtils.ID0Column.DefaultValue;

        }
      }

      /// <summary>
      /// Gets the value of the ID0 field as a <see cref="BaseClasses.Data.ColumnValue"/> instance, 
      /// which contains both the value and the format used to store the value in the database.
      /// </summary>
      /// <returns>A <see cref="BaseClasses.Data.ColumnValue"/> instance retrieved from the database.</returns>
      public BaseClasses.Data.ColumnValue GetID0Value() {
        // Returns the raw ColumnValue without conversion, so null stays visible, unlike the int
        // accessors.
        return this.GetValue(JobOpeningsRecord.TableUtils.ID0Column);
      }

      /// <summary>
      /// Gets the value of the ID0 field as a <see cref="System.Int32"/>.
      /// </summary>
      /// <returns>
      /// A <see cref="System.Int32"/> containing the value of the field.  If the field is <see langword="null"/>, the property will return <see langword="0"/>.
      /// </returns>
      public int GetID0FieldValue() {
        // Same conversion as the ID0 getter: null becomes 0.
        return this.GetValue(JobOpeningsRecord.TableUtils.ID0Column).ToInt32();
      }

      /// <summary>
      /// Gets the value of the JobPosition field.
      /// </summary>
      /// <returns>
      /// A <see cref="System.Int32"/> containing the value of the JobPosition field.  If the field is <see langword="null"/>, the property will return <see langword="0"/>.
      /// </returns>
      public int JobPosition {
        get {
          // A null JobPosition reads as 0, so check JobPositionSpecified before treating 0 as a
          // real value.
          return this.GetValue(JobOpeningsRecord.TableUtils.JobPositionColumn).ToInt32();
        }
        set {
          this.SetValue(new BaseClasses.Data.ColumnValue(value), JobOpeningsRecord.TableUtils.JobPositionColumn);
        }
      }

      /// <summary>
      /// True only when a non-null value is stored for JobPosition.
      /// </summary>
      public bool JobPositionSpecified {
        get {
          BaseClasses.Data.ColumnValue val = this.GetValue(JobOpeningsRecord.TableUtils.JobPositionColumn);
          return !(val == null || val.IsNull);
        }
      }

      /// <summary>
      /// Text form of the column default, independent of the current field value.
      /// </summary>
      public string JobPositionDefault {
        get {
          return 
          JobOpeningsRecord.TableUtils.JobPositionColumn.DefaultValue;

        }
      }

      /// <summary>
      /// Gets the value of the JobPosition field as a <see cref="BaseClasses.Data.ColumnValue"/> instance, 
      /// which contains both the value and the format used to store the value in the database.
      /// </summary>
      /// <returns>A <see cref="BaseClasses.Data.ColumnValue"/> instance retrieved from the database.</returns>
      public BaseClasses.Data.ColumnValue GetJobPositionValue() {
        return this.GetValue(JobOpeningsRecord.TableUtils.JobPositionColumn);
      }

      /// <summary>
      /// Gets the value of the JobPosition field as a <see cref="System.Int32"/>.
      /// </summary>
      /// <returns>
      /// A <see cref="System.Int32"/> containing the value of the field.  If the field is <see langword="null"/>, the property will return <see langword="0"/>.
      /// </returns>
      public int GetJobPositionFieldValue() {
        // Duplicates the JobPosition getter, including the null-to-0 mapping.
        return this.GetValue(JobOpeningsRecord.TableUtils.JobPositionColumn).ToInt32();
      }


      /// <summary>
      /// Sets the value of the JobPosition field as a <see cref="BaseClasses.Data.ColumnValue"/> instance
      /// </summary>
      /// <param name="val">The <see cref="BaseClasses.Data.ColumnValue"/> instance to set the field to.</param>
      public void SetJobPositionFieldValue(BaseClasses.Data.ColumnValue val) {
        // Stores the given ColumnValue as it is, which is the path that can set the field to null.
        this.SetValue(val, JobOpeningsRecord.TableUtils.JobPositionColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.String"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.String"/> to set the field to.</param>
      public void SetJobPositionFieldValue(string val) {
        // Goes through SetString, so parsing the text into the column's type is left to the base
        // record.
        this.SetString(val, JobOpeningsRecord.TableUtils.JobPositionColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.Double"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.Double"/> to set the field to.</param>
      public void SetJobPositionFieldValue(double val) {
        // The value is stored as a double; no rounding to the column's integer type happens in
        // this method.
        BaseClasses.Data.ColumnValue val_cv = new BaseClasses.Data.ColumnValue(val);
        this.SetValue(val_cv, JobOpeningsRecord.TableUtils.JobPositionColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.Decimal"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.Decimal"/> to set the field to.</param>
      public void SetJobPositionFieldValue(decimal val) {
        // The value is stored as a decimal; narrowing to the column type is not done here.
        BaseClasses.Data.ColumnValue val_cv = new BaseClasses.Data.ColumnValue(val);
        this.SetValue(val_cv, JobOpeningsRecord.TableUtils.JobPositionColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.Int64"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.Int64"/> to set the field to.</param>
      public void SetJobPositionFieldValue(long val) {
        // The value is stored as a long; values beyond the Int32 range are passed on unchecked
        // here.
        BaseClasses.Data.ColumnValue val_cv = new BaseClasses.Data.ColumnValue(val);
        this.SetValue(val_cv, JobOpeningsRecord.TableUtils.JobPositionColumn);
      }

      /// <summary>
      /// Gets the value of the OpenDate field.
      /// </summary>
      /// <returns>
      /// A <see cref="System.DateTime"/> containing the value of the OpenDate field.  If the field is <see langword="null"/>, the property will return 12/31/1899 12:00:00 AM.
      /// </returns>
      public System.DateTime OpenDate {
        get {
          // Per the documented contract a null OpenDate reads back as 12/31/1899 12:00:00 AM, so
          // use OpenDateSpecified to detect an unset date.
          return this.GetValue(JobOpeningsRecord.TableUtils.OpenDateColumn).ToDateTime();
        }
        set {
          // DateTime is a value type, so this setter cannot store null.
          this.SetValue(new BaseClasses.Data.ColumnValue(value), JobOpeningsRecord.TableUtils.OpenDateColumn);
        }
      }

      public bool OpenDateSpecified {
        get {
          BaseClasses.Data.ColumnValue val = this.GetValue(JobOpeningsRecord.TableUtils.OpenDateColumn);
          // Null ColumnValue and null contents both mean the date is unset.
          return !(val == null || val.IsNull);
        }
      }

      public string OpenDateDefault {
        get {
          return 
          JobOpeningsRecord.TableUtils.OpenDateColumn.DefaultValue;

        }
      }

      /// <summary>
      /// Gets the value of the OpenDate field as a <see cref="BaseClasses.Data.ColumnValue"/> instance, 
      /// which contains both the value and the format used to store the value in the database.
      /// </summary>
      /// <returns>A <see cref="BaseClasses.Data.ColumnValue"/> instance retrieved from the database.</returns>
      public BaseClasses.Data.ColumnValue GetOpenDateValue() {
        return this.GetValue(JobOpeningsRecord.TableUtils.OpenDateColumn);
      }

      /// <summary>
      /// Gets the value of the OpenDate field as a <see cref="System.DateTime"/>.
      /// </summary>
      /// <returns>
      /// A <see cref="System.DateTime"/> containing the value of the field.  If the field is <see langword="null"/>, the property will return 12/31/1899 12:00:00 AM.
      /// </returns>
      public System.DateTime GetOpenDateFieldValue() {
        // Same null-to-sentinel-date behaviour as the OpenDate getter.
        return this.GetValue(JobOpeningsRecord.TableUtils.OpenDateColumn).ToDateTime();
      }


      /// <summary>
      /// Sets the value of the OpenDate field as a <see cref="BaseClasses.Data.ColumnValue"/> instance
      /// </summary>
      /// <param name="val">The <see cref="BaseClasses.Data.ColumnValue"/> instance to set the field to.</param>
      public void SetOpenDateFieldValue(BaseClasses.Data.ColumnValue val) {
        // The ColumnValue overload is the one way to give OpenDate a null value.
        this.SetValue(val, JobOpeningsRecord.TableUtils.OpenDateColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.String"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.String"/> to set the field to.</param>
      public void SetOpenDateFieldValue(string val) {
        // Parsing of the text into a date is handled by SetString in the base record.
        this.SetString(val, JobOpeningsRecord.TableUtils.OpenDateColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.DateTime"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.DateTime"/> to set the field to.</param>
      public void SetOpenDateFieldValue(System.DateTime val) {
        BaseClasses.Data.ColumnValue val_cv = new BaseClasses.Data.ColumnValue(val);
        this.SetValue(val_cv, JobOpeningsRecord.TableUtils.OpenDateColumn);
      }

      /// <summary>
      /// Gets the value of the ExpirationDate field.
      /// </summary>
      /// <returns>
      /// A <see cref="System.DateTime"/> containing the value of the ExpirationDate field.  If the field is <see langword="null"/>, the property will return 12/31/1899 12:00:00 AM.
      /// </returns>
      public System.DateTime ExpirationDate {
        get {
          // A null ExpirationDate reads as 12/31/1899 12:00:00 AM, which would sort before any
          // real opening date.
          return this.GetValue(JobOpeningsRecord.TableUtils.ExpirationDateColumn).ToDateTime();
        }
        set {
          this.SetValue(new BaseClasses.Data.ColumnValue(value), JobOpeningsRecord.TableUtils.ExpirationDateColumn);
        }
      }

      /// <summary>
      /// Check this before comparing ExpirationDate with OpenDate, since unset dates read as the
      /// sentinel.
      /// </summary>
      public bool ExpirationDateSpecified {
        get {
          BaseClasses.Data.ColumnValue val = this.GetValue(JobOpeningsRecord.TableUtils.ExpirationDateColumn);
          return !(val == null || val.IsNull);
        }
      }

      public string ExpirationDateDefault {
        get {
          return 
          JobOpeningsRecord.TableUtils.ExpirationDateColumn.DefaultValue;

        }
      }

      /// <summary>
      /// Gets the value of the ExpirationDate field as a <see cref="BaseClasses.Data.ColumnValue"/> instance, 
      /// which contains both the value and the format used to store the value in the database.
      /// </summary>
      /// <returns>A <see cref="BaseClasses.Data.ColumnValue"/> instance retrieved from the database.</returns>
      public BaseClasses.Data.ColumnValue GetExpirationDateValue() {
        return this.GetValue(JobOpeningsRecord.TableUtils.ExpirationDateColumn);
      }

      /// <summary>
      /// Gets the value of the ExpirationDate field as a <see cref="System.DateTime"/>.
      /// </summary>
      /// <returns>
      /// A <see cref="System.DateTime"/> containing the value of the field.  If the field is <see langword="null"/>, the property will return 12/31/1899 12:00:00 AM.
      /// </returns>
      public System.DateTime GetExpirationDateFieldValue() {
        return this.GetValue(JobOpeningsRecord.TableUtils.ExpirationDateColumn).ToDateTime();
      }


      /// <summary>
      /// Sets the value of the ExpirationDate field as a <see cref="BaseClasses.Data.ColumnValue"/> instance
      /// </summary>
      /// <param name="val">The <see cref="BaseClasses.Data.ColumnValue"/> instance to set the field to.</param>
      public void SetExpirationDateFieldValue(BaseClasses.Data.ColumnValue val) {
        // Stores the ColumnValue unchanged, including a null one.
        this.SetValue(val, JobOpeningsRecord.TableUtils.ExpirationDateColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.String"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.String"/> to set the field to.</param>
      public void SetExpirationDateFieldValue(string val) {
        // Parsing of the text into a date is done by SetString, not in this record.
        this.SetString(val, JobOpeningsRecord.TableUtils.ExpirationDateColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.DateTime"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.DateTime"/> to set the field to.</param>
      public void SetExpirationDateFieldValue(System.DateTime val) {
        BaseClasses.Data.ColumnValue val_cv = new BaseClasses.Data.ColumnValue(val);
        this.SetValue(val_cv, JobOpeningsRecord.TableUtils.ExpirationDateColumn);
      }

      /// <summary>
      /// Gets the value of the Description field.
      /// </summary>
      /// <returns>
      /// A <see cref="System.String"/> containing the value of the Description field.  If the field is <see langword="null"/>, the property will return <see cref="System.String">String.Empty</see>.
      /// </returns>
      public string Description {
        get {
          // A null Description reads as an empty string, so empty and unset look the same; use
          // DescriptionSpecified to tell them apart.
          return this.GetValue(JobOpeningsRecord.TableUtils.DescriptionColumn).ToString();
        }
        set {
          // A null string is wrapped in a ColumnValue here rather than rejected.
          this.SetValue(new BaseClasses.Data.ColumnValue(value), JobOpeningsRecord.TableUtils.DescriptionColumn);
        }
      }

      public bool DescriptionSpecified {
        get {
          BaseClasses.Data.ColumnValue val = this.GetValue(JobOpeningsRecord.TableUtils.DescriptionColumn);
          return !(val == null || val.IsNull);
        }
      }

      public string DescriptionDefault {
        get {
          return 
          JobOpeningsRecord.TableUtils.DescriptionColumn.DefaultValue;

        }
      }

      /// <summary>
      /// Gets the value of the Description field as a <see cref="BaseClasses.Data.ColumnValue"/> instance, 
      /// which contains both the value and the format used to store the value in the database.
      /// </summary>
      /// <returns>A <see cref="BaseClasses.Data.ColumnValue"/> instance retrieved from the database.</returns>
      public BaseClasses.Data.ColumnValue GetDescriptionValue() {
        return this.GetValue(JobOpeningsRecord.TableUtils.DescriptionColumn);
      }

      /// <summary>
      /// Gets the value of the Description field as a <see cref="System.String"/>.
      /// </summary>
      /// <returns>
      /// A <see cref="System.String"/> containing the value of the field.  If the field is <see langword="null"/>, the property will return <see cref="System.String">String.Empty</see>.
      /// </returns>
      public string GetDescriptionFieldValue() {
        return this.GetValue(JobOpeningsRecord.TableUtils.DescriptionColumn).ToString();
      }


      /// <summary>
      /// Sets the value of the Description field as a <see cref="BaseClasses.Data.ColumnValue"/> instance
      /// </summary>
      /// <param name="val">The <see cref="BaseClasses.Data.ColumnValue"/> instance to set the field to.</param>
      public void SetDescriptionFieldValue(BaseClasses.Data.ColumnValue val) {
        this.SetValue(val, JobOpeningsRecord.TableUtils.DescriptionColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.String"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.String"/> to set the field to.</param>
      public void SetDescriptionFieldValue(string val) {
        // Unlike the other string overloads, this wraps the text directly in a ColumnValue instead
        // of calling SetString, since the column already holds text.
        BaseClasses.Data.ColumnValue val_cv = new BaseClasses.Data.ColumnValue(val);
        this.SetValue(val_cv, JobOpeningsRecord.TableUtils.DescriptionColumn);
      }

      /// <summary>
      /// Gets the value of the DepartmentID field.
      /// </summary>
      /// <returns>
      /// A <see cref="System.Int32"/> containing the value of the DepartmentID field.  If the field is <see langword="null"/>, the property will return <see langword="0"/>.
      /// </returns>
      public int DepartmentID {
        get {
          // A null DepartmentID reads as 0, so 0 cannot by itself mean no department.
          return this.GetValue(JobOpeningsRecord.TableUtils.DepartmentIDColumn).ToInt32();
        }
        set {
          this.SetValue(new BaseClasses.Data.ColumnValue(value), JobOpeningsRecord.TableUtils.DepartmentIDColumn);
        }
      }

      /// <summary>
      /// True only when a non-null DepartmentID is stored.
      /// </summary>
      public bool DepartmentIDSpecified {
        get {
          BaseClasses.Data.ColumnValue val = this.GetValue(JobOpeningsRecord.TableUtils.DepartmentIDColumn);
          return !(val == null || val.IsNull);
        }
      }

      public string DepartmentIDDefault {
        get {
          return 
          JobOpeningsRecord.TableUtils.DepartmentIDColumn.DefaultValue;

        }
      }

      /// <summary>
      /// Gets the value of the DepartmentID field as a <see cref="BaseClasses.Data.ColumnValue"/> instance, 
      /// which contains both the value and the format used to store the value in the database.
      /// </summary>
      /// <returns>A <see cref="BaseClasses.Data.ColumnValue"/> instance retrieved from the database.</returns>
      public BaseClasses.Data.ColumnValue GetDepartmentIDValue() {
        return this.GetValue(JobOpeningsRecord.TableUtils.DepartmentIDColumn);
      }

      /// <summary>
      /// Gets the value of the DepartmentID field as a <see cref="System.Int32"/>.
      /// </summary>
      /// <returns>
      /// A <see cref="System.Int32"/> containing the value of the field.  If the field is <see langword="null"/>, the property will return <see langword="0"/>.
      /// </returns>
      public int GetDepartmentIDFieldValue() {
        return this.GetValue(JobOpeningsRecord.TableUtils.DepartmentIDColumn).ToInt32();
      }


      /// <summary>
      /// Sets the value of the DepartmentID field as a <see cref="BaseClasses.Data.ColumnValue"/> instance
      /// </summary>
      /// <param name="val">The <see cref="BaseClasses.Data.ColumnValue"/> instance to set the field to.</param>
      public void SetDepartmentIDFieldValue(BaseClasses.Data.ColumnValue val) {
        this.SetValue(val, JobOpeningsRecord.TableUtils.DepartmentIDColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.String"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.String"/> to set the field to.</param>
      public void SetDepartmentIDFieldValue(string val) {
        // Conversion of the text to the column type is left to SetString.
        this.SetString(val, JobOpeningsRecord.TableUtils.DepartmentIDColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.Double"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.Double"/> to set the field to.</param>
      public void SetDepartmentIDFieldValue(double val) {
        // Stored as a double; no narrowing to int happens in this method.
        BaseClasses.Data.ColumnValue val_cv = new BaseClasses.Data.ColumnValue(val);
        this.SetValue(val_cv, JobOpeningsRecord.TableUtils.DepartmentIDColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.Decimal"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.Decimal"/> to set the field to.</param>
      public void SetDepartmentIDFieldValue(decimal val) {
        BaseClasses.Data.ColumnValue val_cv = new BaseClasses.Data.ColumnValue(val);
        this.SetValue(val_cv, JobOpeningsRecord.TableUtils.DepartmentIDColumn);
      }

      /// <summary>
      /// Sets the value of the field as a <see cref="System.Int64"/>.
      /// </summary>
      /// <param name="val">The <see cref="System.Int64"/> to set the field to.</param>
      public void SetDepartmentIDFieldValue(long val) {
        // Stored as a long; values outside the Int32 range are not checked here.
        BaseClasses.Data.ColumnValue val_cv = new BaseClasses.Data.ColumnValue(val);
        this.SetValue(val_cv, JobOpeningsRecord.TableUtils.DepartmentIDColumn);
      }

    #endregion

    /// <summary>
    /// Accessors reach columns through JobOpeningsRecord.TableUtils, which inherits this same
    /// shared field.
    /// </summary>
    public static readonly JobOpeningsTable TableUtils = JobOpeningsTable.Instance;
  }
}
