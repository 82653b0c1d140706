#region Using Directives

using System;
using System.Runtime.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;

#endregion

namespace JobApplication.Business
{
#region ApplicationsTable Class

/// <summary>
/// The ApplicationsTable type implements the singleton pattern - use the Instance property
/// to access
/// </summary>
  [Serializable()]
public class ApplicationsTable : BaseApplicationsTable, ISingleton, ISerializable
{
  #region Singleton Implementation
    // Serialization Methods for the Singleton pattern

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Specify that the custom ApplicationsTable_SerializationHelper class
      // will be used to deserialize this singleton
      // object.
      info.SetType(typeof(ApplicationsTable_SerializationHelper));
    }

    /// <summary>
    /// Deserialization swaps this helper for the live singleton, so a second ApplicationsTable is
    /// never created from a stream.
    /// </summary>
    [Serializable()]
      private class ApplicationsTable_SerializationHelper : IObjectReference
    {
      // Normally, IObjectReference.GetRealObject is used by an object to find 
      // another object to use in its place. In 
      // this case, however, the object implementing the IObjectReference interface is simply
      // designating another object that should be deserialized in its place.
      // In the ApplicationsTable_SerializationHelper class, GetRealObject returns ApplicationsTable.Instance. 
      public virtual object GetRealObject(StreamingContext context)
      {
        // Returning the existing Instance keeps table state shared across serialized copies
        // instead of duplicating it.
        return ApplicationsTable.Instance;
      }
    }

    // Restricts a caller from creating an instance of this type, unless
    // it is the one static instance of this type.
    private ApplicationsTable()
    {
    }

    // The singleton instance
    public static readonly ApplicationsTable Instance = new ApplicationsTable();
  #endregion
} // End of ApplicationsTable class
    #endregion
} // JobApplication.Business
