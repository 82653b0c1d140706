using System;
using System.Runtime.Serialization; 
using BaseClasses;

namespace JobApplication.Business
{
  /// <summary>
  /// The EmploymentHistoryTable class is intended to encapsulate table specific
  /// data and methods. It collects all the elements that are shared across all records
  /// in this table in once place.
  /// </summary>
  [Serializable]
  public class EmploymentHistoryTable : BaseEmploymentHistoryTable, ISerializable, ISingleton
  {        
    // This method is needed by the ISerializable interface
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
    {
      // Serialization records only the helper type and no table state. On deserialization this
      // yields the shared instance, not a copy.
      info.SetType(typeof(EmploymentHistoryTable_SerializationHelper));
    } // GetObjectData()

    private EmploymentHistoryTable() : base()
    {
    } // constructor
		
    /// <summary>
    /// The private constructor plus this field make the table a single process-wide instance, built
    /// once when the class is first used.
    /// </summary>
    public static readonly EmploymentHistoryTable Instance = new EmploymentHistoryTable();		

    // Resolves a deserialized table to the single shared instance
    [Serializable]
    private class EmploymentHistoryTable_SerializationHelper : IObjectReference
    {
      public virtual object GetRealObject(StreamingContext context)
      {
        return EmploymentHistoryTable.Instance;
      } // GetRealObject()
    } // EmploymentHistoryTable_SerializationHelper Class
  } // EmploymentHistoryTable Class
} // namespace JobApplication.Business
