namespace JobApplication.Business {
  using System;
  using BaseClasses.Data;
  using JobApplication.Data;

  /// <summary>
  /// The primary purpose of the JobOpeningsRecord class is to represent a single row of the JobOpenings table in the JobApplication database.
  /// </summary>
  /// <remarks>
  /// This class is used in conjunction with the <see cref="JobOpeningsTable"/> class,<br />
  /// which is used to retrieve records from the JobOpenings table.
  /// </remarks>
  /// <seealso cref="JobOpeningsTable"/>
  [Serializable()]
  public class JobOpeningsRecord : BaseJobOpeningsRecord {

    /// <summary>
    /// Public constructor for a new, empty row whose fields all start unset until assigned.
    /// </summary>
    public JobOpeningsRecord() { }

  }
}
