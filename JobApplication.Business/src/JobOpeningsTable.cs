/*
 * Provides the one shared JobOpeningsTable. The private constructor allows only the static
 * Instance to exist, and custom serialization makes a deserialized reference resolve back to that
 * same instance.
 */
using System;
using System.Runtime.Serialization;

using BaseClasses;
using BaseClasses.Data;

using JobApplication.Business;

namespace JobApplication.Business
{
	#region "JobOpeningsTable Class"

	/// <summary>
	///		The JobOpeningsTable object represents the properties and methods of a JobOpeningsTable.
	/// </summary>
	[Serializable()]
	public class JobOpeningsTable : BaseJobOpeningsTable, ISerializable, ISingleton
	{
		#region "Constructors / Initialization"

		private JobOpeningsTable() : base()
		{
				}

        [Serializable()]
        private class JobOpeningsTable_SerializationHelper: IObjectReference
        {
            public virtual Object GetRealObject(StreamingContext context)
            {
                return JobOpeningsTable.Instance;
            }
        }

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serializing records only the helper type, whose GetRealObject then returns Instance,
			// so deserialization yields no second table object.
			info.SetType(typeof(JobOpeningsTable.JobOpeningsTable_SerializationHelper));
		} 
				
						
		public static readonly JobOpeningsTable Instance = new JobOpeningsTable();
		#endregion

	}
	#endregion
}
