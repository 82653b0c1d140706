using System;
using BaseClasses;
using BaseClasses.Data;

namespace JobApplication.Business
{
	/// <summary>
	///  	The EducationTable class provides methods and properties for accessing and
	/// manipulating data in the Education database table.
	///
	/// The single instance of this class is available through <see cref="Instance"></see>.
	/// </summary>
	[Serializable]
	public class EducationTable : BaseEducationTable, System.Runtime.Serialization.ISerializable, ISingleton
	{
		#region ISingleton Implementation
		/// <summary>
		/// Serialization stores only a helper type, so a deserialized copy never becomes a second
		/// table instance.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.SetType(typeof(EducationTable_SerializationHelper));
		}

		/// <summary>
		/// The private constructor keeps Instance the only EducationTable.
		/// </summary>
		private EducationTable() : base() {}

		public static readonly EducationTable Instance = new EducationTable();

		[Serializable()]
		private class EducationTable_SerializationHelper: System.Runtime.Serialization.IObjectReference
		{
			///Method called when deserializing an EducationTable.
			public virtual Object GetRealObject(System.Runtime.Serialization.StreamingContext context) 
			{
				// Deserialization resolves back to the one shared Instance.
				return EducationTable.Instance;
			}
		}
		#endregion
	}
}
