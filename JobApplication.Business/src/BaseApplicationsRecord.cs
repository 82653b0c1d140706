using System;
using System.Data.Common;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace JobApplication.Business
{
/// <summary>
/// Typed view of one row of the applications table. Every getter reads the record's in-memory value
/// cache and every setter only writes to it, so no value reaches the database until the record is
/// saved.
/// </summary>
public class BaseApplicationsRecord : BaseClasses.Data.PrimaryKeyRecord
{
  /// <summary>
  /// Every record of this type shares this one table object, and the column descriptors used by
  /// every accessor below come from it, so all reads and writes resolve against the same column
  /// definitions.
  /// </summary>
  public static readonly ApplicationsTable TableUtils = ApplicationsTable.Instance;


  //-------------------------------------------------------------------------
  // Constructor
  //-------------------------------------------------------------------------
  protected BaseApplicationsRecord() : base(TableUtils)
  {
  }


  //-------------------------------------------------------------------------
  // Copy Constructor
  //-------------------------------------------------------------------------
  protected BaseApplicationsRecord(BaseClasses.Data.PrimaryKeyRecord record) : base(record, TableUtils)
  {
  }


                
    // Accessor methods for field ID0
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.ID0Column).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetID0Value()
  {
    // Returns the raw ColumnValue, not a converted value, so callers can test it for null before
    // converting. No setter exists for ID0 beside the ID0 property, so the key is normally
    // assigned by the table rather than by callers.
    return GetValue(TableUtils.ID0Column);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public int GetID0FieldValue()
  {
    // ToInt32 runs on whatever GetValue returns, so an unset key cannot come back as null through
    // an int return type. Check ID0Specified first when the key may not be assigned yet, as on a
    // new record.
    return GetValue(TableUtils.ID0Column).ToInt32();
  }



    // Accessor methods for field FirstName
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.FirstNameColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetFirstNameValue()
  {
    return GetValue(TableUtils.FirstNameColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public string GetFirstNameFieldValue()
  {
    // Goes through ToString on the cached ColumnValue, so the result is whatever that conversion
    // gives for a null or missing value. Test FirstNameSpecified when an empty name and an unset
    // name must be told apart.
    return GetValue(TableUtils.FirstNameColumn).ToString();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetFirstNameFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.FirstNameColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetFirstNameFieldValue(string val)
  {
    // Wraps the string in a ColumnValue before caching it. The value is stored as given, with no
    // length or format check here, so any limit comes from the column definition or the database
    // when the record is saved.
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.FirstNameColumn);
  }

    // Accessor methods for field LastName
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.LastNameColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetLastNameValue()
  {
    return GetValue(TableUtils.LastNameColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public string GetLastNameFieldValue()
  {
    return GetValue(TableUtils.LastNameColumn).ToString();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetLastNameFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.LastNameColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetLastNameFieldValue(string val)
  {
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.LastNameColumn);
  }

    // Accessor methods for field Address
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.AddressColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetAddressValue()
  {
    return GetValue(TableUtils.AddressColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public string GetAddressFieldValue()
  {
    return GetValue(TableUtils.AddressColumn).ToString();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetAddressFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.AddressColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetAddressFieldValue(string val)
  {
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.AddressColumn);
  }

    // Accessor methods for field City
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.CityColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetCityValue()
  {
    return GetValue(TableUtils.CityColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public string GetCityFieldValue()
  {
    return GetValue(TableUtils.CityColumn).ToString();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetCityFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.CityColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetCityFieldValue(string val)
  {
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.CityColumn);
  }

    // Accessor methods for field State
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.StateColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetStateValue()
  {
    // State is an ordinary string column. Any format or length limit is applied by the column
    // definition or the database, not by this getter.
    return GetValue(TableUtils.StateColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public string GetStateFieldValue()
  {
    return GetValue(TableUtils.StateColumn).ToString();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetStateFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.StateColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetStateFieldValue(string val)
  {
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.StateColumn);
  }

    // Accessor methods for field ZIP
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.ZIPColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetZIPValue()
  {
    return GetValue(TableUtils.ZIPColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public string GetZIPFieldValue()
  {
    // ZIP is read as a string, never as a number, so leading zeros in the stored text are kept.
    return GetValue(TableUtils.ZIPColumn).ToString();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetZIPFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.ZIPColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetZIPFieldValue(string val)
  {
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.ZIPColumn);
  }

    // Accessor methods for field EmailAddress
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.EmailAddressColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetEmailAddressValue()
  {
    return GetValue(TableUtils.EmailAddressColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public string GetEmailAddressFieldValue()
  {
    return GetValue(TableUtils.EmailAddressColumn).ToString();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetEmailAddressFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.EmailAddressColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetEmailAddressFieldValue(string val)
  {
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.EmailAddressColumn);
  }

    // Accessor methods for field HomePhone
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.HomePhoneColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetHomePhoneValue()
  {
    return GetValue(TableUtils.HomePhoneColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public string GetHomePhoneFieldValue()
  {
    return GetValue(TableUtils.HomePhoneColumn).ToString();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetHomePhoneFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.HomePhoneColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetHomePhoneFieldValue(string val)
  {
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.HomePhoneColumn);
  }

    // Accessor methods for field WorkPhone
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.WorkPhoneColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetWorkPhoneValue()
  {
    return GetValue(TableUtils.WorkPhoneColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public string GetWorkPhoneFieldValue()
  {
    return GetValue(TableUtils.WorkPhoneColumn).ToString();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetWorkPhoneFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.WorkPhoneColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetWorkPhoneFieldValue(string val)
  {
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.WorkPhoneColumn);
  }

    // Accessor methods for field SSN
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.SSNColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetSSNValue()
  {
    // The SSN goes through the same plain cache as the other text columns. This class applies no
    // masking or formatting when reading or writing it.
    return GetValue(TableUtils.SSNColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public string GetSSNFieldValue()
  {
    return GetValue(TableUtils.SSNColumn).ToString();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetSSNFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.SSNColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetSSNFieldValue(string val)
  {
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.SSNColumn);
  }

    // Accessor methods for field Image
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.ImageColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetImageValue()
  {
    return GetValue(TableUtils.ImageColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public string GetImageFieldValue()
  {
    // The image column is read as text through ToString, the same way as the other string columns.
    return GetValue(TableUtils.ImageColumn).ToString();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetImageFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.ImageColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetImageFieldValue(string val)
  {
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.ImageColumn);
  }

    // Accessor methods for field AvaliableToStart
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.AvaliableToStartColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetAvaliableToStartValue()
  {
    return GetValue(TableUtils.AvaliableToStartColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public DateTime GetAvaliableToStartFieldValue()
  {
    // ToDateTime runs on whatever GetValue returns, so an unset date cannot come back as null
    // through a DateTime return type. Check AvaliableToStartSpecified before relying on the
    // result.
    return GetValue(TableUtils.AvaliableToStartColumn).ToDateTime();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetAvaliableToStartFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.AvaliableToStartColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetAvaliableToStartFieldValue(string val)
  {
    // SetString is used here, not a ColumnValue built from the text, so the string is handed to
    // the record to turn into the column's date type. How unreadable text is handled depends on
    // that conversion.
    SetString(val, TableUtils.AvaliableToStartColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetAvaliableToStartFieldValue(DateTime val)
  {
    // Builds a ColumnValue straight from a DateTime, so no text parsing happens on this path.
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.AvaliableToStartColumn);
  }

    // Accessor methods for field JobOpeningID
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BaseApplicationsTable.JobOpeningIDColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetJobOpeningIDValue()
  {
    return GetValue(TableUtils.JobOpeningIDColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public int GetJobOpeningIDFieldValue()
  {
    // JobOpeningID is read as a 32-bit int, so a value stored through the long, double or decimal
    // overloads below must fit in an int to read back unchanged.
    return GetValue(TableUtils.JobOpeningIDColumn).ToInt32();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetJobOpeningIDFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.JobOpeningIDColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetJobOpeningIDFieldValue(string val)
  {
    // SetString leaves converting the text to the column's integer type to the record, the same as
    // the date setter above.
    SetString(val, TableUtils.JobOpeningIDColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetJobOpeningIDFieldValue(double val)
  {
    // A double is stored as given, with no rounding here. A fractional value such as 3.7 only
    // becomes a whole ID when it is converted later, when read back through ToInt32 or when
    // written to the column.
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.JobOpeningIDColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetJobOpeningIDFieldValue(decimal val)
  {
    // A decimal is stored unchanged as well, so any rounding or truncation to an integer ID
    // happens later, when it is read through ToInt32 or saved.
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.JobOpeningIDColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetJobOpeningIDFieldValue(long val)
  {
    // A long above int.MaxValue (2147483647) can be cached here but cannot read back unchanged
    // through the int getter.
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.JobOpeningIDColumn);
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public int ID0
  {
    get
    {
        return GetValue(TableUtils.ID0Column).ToInt32();
    }

    set
    {
        // This setter is the only way to write the key through this class. It changes only the
        // cached copy, so the stored row keeps its old key until the record is saved.
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.ID0Column);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool ID0Specified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.ID0Column);
      // Treats a missing cache entry and a database NULL the same way, so false does not tell
      // callers which of the two it was.
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string ID0Default
  {
    get
    {
      // Returns the column's declared default as text, not as an int. Callers must convert it
      // themselves, and nothing here applies it to the record.
      return TableUtils.ID0Column.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public string FirstName
  {
    get
    {
        return GetValue(TableUtils.FirstNameColumn).ToString();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.FirstNameColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool FirstNameSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.FirstNameColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string FirstNameDefault
  {
    get
    {
      return TableUtils.FirstNameColumn.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public string LastName
  {
    get
    {
        return GetValue(TableUtils.LastNameColumn).ToString();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.LastNameColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool LastNameSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.LastNameColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string LastNameDefault
  {
    get
    {
      return TableUtils.LastNameColumn.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public string Address
  {
    get
    {
        return GetValue(TableUtils.AddressColumn).ToString();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.AddressColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool AddressSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.AddressColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string AddressDefault
  {
    get
    {
      return TableUtils.AddressColumn.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public string City
  {
    get
    {
        return GetValue(TableUtils.CityColumn).ToString();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.CityColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool CitySpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.CityColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string CityDefault
  {
    get
    {
      return TableUtils.CityColumn.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public string State
  {
    get
    {
        return GetValue(TableUtils.StateColumn).ToString();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.StateColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool StateSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.StateColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string StateDefault
  {
    get
    {
      return TableUtils.StateColumn.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public string ZIP
  {
    get
    {
        return GetValue(TableUtils.ZIPColumn).ToString();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.ZIPColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool ZIPSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.ZIPColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string ZIPDefault
  {
    get
    {
      return TableUtils.ZIPColumn.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public string EmailAddress
  {
    get
    {
        return GetValue(TableUtils.EmailAddressColumn).ToString();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.EmailAddressColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool EmailAddressSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.EmailAddressColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string EmailAddressDefault
  {
    get
    {
      return TableUtils.EmailAddressColumn.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public string HomePhone
  {
    get
    {
        return GetValue(TableUtils.HomePhoneColumn).ToString();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.HomePhoneColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool HomePhoneSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.HomePhoneColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string HomePhoneDefault
  {
    get
    {
      return TableUtils.HomePhoneColumn.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public string WorkPhone
  {
    get
    {
        return GetValue(TableUtils.WorkPhoneColumn).ToString();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.WorkPhoneColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool WorkPhoneSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.WorkPhoneColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string WorkPhoneDefault
  {
    get
    {
      return TableUtils.WorkPhoneColumn.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public string SSN
  {
    get
    {
        return GetValue(TableUtils.SSNColumn).ToString();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.SSNColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool SSNSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.SSNColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string SSNDefault
  {
    get
    {
      return TableUtils.SSNColumn.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public string Image
  {
    get
    {
        return GetValue(TableUtils.ImageColumn).ToString();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.ImageColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool ImageSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.ImageColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string ImageDefault
  {
    get
    {
      return TableUtils.ImageColumn.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public DateTime AvaliableToStart
  {
    get
    {
        // Reads the same as GetAvaliableToStartFieldValue, so check AvaliableToStartSpecified
        // before using the result.
        return GetValue(TableUtils.AvaliableToStartColumn).ToDateTime();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.AvaliableToStartColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool AvaliableToStartSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.AvaliableToStartColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string AvaliableToStartDefault
  {
    get
    {
      return TableUtils.AvaliableToStartColumn.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public int JobOpeningID
  {
    get
    {
        // Reads through ToInt32 like GetJobOpeningIDFieldValue, with the same int range limit on
        // values set through the long, double or decimal overloads.
        return GetValue(TableUtils.JobOpeningIDColumn).ToInt32();
    }

    set
    {
        // Stores an int, so values set through this property always fit the getter's int range.
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.JobOpeningIDColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool JobOpeningIDSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.JobOpeningIDColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string JobOpeningIDDefault
  {
    get
    {
      return TableUtils.JobOpeningIDColumn.DefaultValue;
    }
  }
}

}
