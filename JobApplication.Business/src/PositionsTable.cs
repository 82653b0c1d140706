/*
 * Exposes the single PositionsTable that the static methods of BasePositionsTable reach through
 * Instance. Creating it runs the base constructor, whose Initialize loads the table definition,
 * connection and data adapter.
 */
using System;
using System.Runtime.Serialization;

using BaseClasses;
using BaseClasses.Data;

using JobApplication.Business;

namespace JobApplication.Business
{
	#region "PositionsTable Class"

	/// <summary>
	///		The PositionsTable object represents the properties and methods of a PositionsTable.
	/// </summary>
	[Serializable()]
	public class PositionsTable : BasePositionsTable, ISerializable, ISingleton
	{
		#region "Constructors / Initialization"

		private PositionsTable() : base()
		{
				}

        [Serializable()]
        private class PositionsTable_SerializationHelper: IObjectReference
        {
            public virtual Object GetRealObject(StreamingContext context)
            {
                return PositionsTable.Instance;
            }
        }

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(PositionsTable.PositionsTable_SerializationHelper));
		} 
				
						
		/// <summary>
		/// Built once when the type is initialized. Serialization substitutes
		/// PositionsTable_SerializationHelper, which returns this same object.
		/// </summary>
		public static readonly PositionsTable Instance = new PositionsTable();
		#endregion

	}
	#endregion
}
