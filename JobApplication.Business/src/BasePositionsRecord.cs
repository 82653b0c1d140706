using System.Data.Common;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace JobApplication.Business
{
/// <summary>
/// Typed view of one row of the positions table, with the same cache-until-save rule as the
/// applications record: getters read the in-memory cache and setters only write to it.
/// </summary>
public class BasePositionsRecord : BaseClasses.Data.PrimaryKeyRecord
{
  /// <summary>
  /// Every positions record shares this table object, and its column descriptors drive all the
  /// accessors below.
  /// </summary>
  public static readonly PositionsTable TableUtils = PositionsTable.Instance;


  //-------------------------------------------------------------------------
  // Constructor
  //-------------------------------------------------------------------------
  protected BasePositionsRecord() : base(TableUtils)
  {
  }


  //-------------------------------------------------------------------------
  // Copy Constructor
  //-------------------------------------------------------------------------
  protected BasePositionsRecord(BaseClasses.Data.PrimaryKeyRecord record) : base(record, TableUtils)
  {
  }


                
    // Accessor methods for field ID0
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BasePositionsTable.ID0Column).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetID0Value()
  {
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
    // an int return type. Check ID0Specified first.
    return GetValue(TableUtils.ID0Column).ToInt32();
  }



    // Accessor methods for field Title
    
  /// <summary>
  /// This is a strongly-typed version of GetValue(BasePositionsTable.TitleColumn).  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's cache
  /// </summary>
  /// <returns></returns>
  public ColumnValue GetTitleValue()
  {
    return GetValue(TableUtils.TitleColumn);
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data are retrieved from the PrimaryKeyRecord's internal cache
  /// </summary>
  /// <returns>
  /// Return value may be null!
  /// </returns>
  public string GetTitleFieldValue()
  {
    return GetValue(TableUtils.TitleColumn).ToString();
  }
  
  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetTitleFieldValue(ColumnValue val)
  {
    SetValue(val, TableUtils.TitleColumn);
  }

  /// <summary>
  /// This is a convenience method.  It does not make a db call.  The data is cached in the client until Update() OR Delete() are called.
  /// </summary>
  public void SetTitleFieldValue(string val)
  {
    // The title is cached exactly as given, with no trimming or length check, until the record is
    // saved.
    ColumnValue cv = new ColumnValue(val);
    SetValue(cv, TableUtils.TitleColumn);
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
      // A missing cache entry and a database NULL both give false here.
      ColumnValue cv = GetValue(TableUtils.ID0Column);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string ID0Default
  {
    get
    {
      // The default is returned as text and is never applied to the record here.
      return TableUtils.ID0Column.DefaultValue;
    }
  }

  /// <summary>
  /// This is a convenience property that provides direct access to the value of the underlying database field, cast as its native type.
  /// </summary>
  public string Title
  {
    get
    {
        return GetValue(TableUtils.TitleColumn).ToString();
    }

    set
    {
        ColumnValue cv = new ColumnValue(value);
        SetValue(cv, TableUtils.TitleColumn);
    }
  }

  /// <summary>
  /// This is a convenience property.  It checks whether cached data exists for the underlying database field.
  /// </summary>
  public bool TitleSpecified
  {
    get
    {
      ColumnValue cv = GetValue(TableUtils.TitleColumn);
      if (cv == null || cv.IsNull)
        return false;
      return true;
    }
  }

  public string TitleDefault
  {
    get
    {
      return TableUtils.TitleColumn.DefaultValue;
    }
  }
}

}
