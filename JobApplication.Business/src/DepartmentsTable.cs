using System;
using System.Runtime.Serialization;
using BaseClasses.Data;

namespace JobApplication.Business
{
	[Serializable()]
	public class DepartmentsTable : BaseDepartmentsTable, BaseClasses.ISingleton, ISerializable
	{

		#region Serialization
				
				
		//Implement this method to serialize data. The method is called on serialization.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			//Use the DepartmentsTable_SerializationHelper to serialize DepartmentsTable class.
			info.SetType(typeof(DepartmentsTable_SerializationHelper));
		}
				
				
		/// <summary>
		/// On deserialization this helper stands in for the table, so every deserialized copy
		/// resolves to the one shared Instance.
		/// </summary>
		[Serializable()]				
		private class DepartmentsTable_SerializationHelper: IObjectReference
		{
					
			//This method is called after the object is serialized and returns the real object.
			public virtual object GetRealObject(StreamingContext context)
			{
				return DepartmentsTable.Instance;
			}
		}

		#endregion
				
		
		
		/// <summary>
		/// The private constructor means Instance is the only DepartmentsTable that can be created.
		/// </summary>
		private DepartmentsTable(){}

		public static readonly DepartmentsTable Instance = new DepartmentsTable();

	}
}
