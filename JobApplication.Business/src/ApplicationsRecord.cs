using System;
using System.Data.Common;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace JobApplication.Business
{
/// <summary>
/// The ApplicationsRecord type represents a single record in the Applications database table.  
/// This type extends a generated class so that customized into added to this class will not be lost if the data
/// access layer is regenerated.  Although a customized Dispose method may be added to this class, because of the manner in which the data access layer
/// may be regenerated, it should not be expected that any non-trivial state data will be maintained across a regeneration.  
/// All other custom methods are preserved during a regeneration.
/// </summary>
[Serializable]
public class ApplicationsRecord : BaseApplicationsRecord
{

  //-------------------------------------------------------------------------
  // Constructor
  //-------------------------------------------------------------------------
  public ApplicationsRecord() : base()
  {

  }
}

}
