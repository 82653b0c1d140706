/*
 * Wraps one row of the departments table as a primary-key record with an integer ID0 and a string
 * Name. Every getter and setter goes through the base class's GetValue and SetValue, keyed by a
 * column object taken from the shared static TableUtils table. The *Value methods return the raw
 * ColumnValue, while the *FieldValue methods and the properties convert it. The *Specified
 * properties report whether a value is present and not null.
 */
namespace JobApplication.Business
{
	#region Namespaces

	using System;
	using System.Data;
	using System.Xml.Serialization;

	using BaseClasses;
	using BaseClasses.Data;
	using BaseClasses.Data.SqlProvider;
	using BaseClasses.Utils;

	using JobApplication.Business;
	using JobApplication.Data;

	#endregion

	/// <summary>
	/// The generated superclass for the DepartmentsRecord class.
	/// </summary>
	/// <remarks>
	/// This class contains all the field definitions and all the
	/// getters and setters. The table is reached through:
	/// <p>
	///	<nf>
	///	public static readonly <see cref="DepartmentsTable"></see> TableUtils = DepartmentsTable.Instance;
	///	</nf>
	/// </p>
	/// </remarks>
	/// <seealso cref="DepartmentsTable"></seealso>
	/// <seealso cref="BaseClasses.Data.PrimaryKeyRecord"></seealso>
	public class BaseDepartmentsRecord : BaseClasses.Data.PrimaryKeyRecord
	{
	#region Factory constructors

		/// <summary>
		/// Binds the new record to the shared TableUtils definition, which all the column lookups
		/// below resolve against.
		/// </summary>
		protected BaseDepartmentsRecord() : base(TableUtils)
		{
		}
	
		/// <summary>
		/// Builds this record from an existing record, also against TableUtils.
		/// </summary>
		protected BaseDepartmentsRecord(PrimaryKeyRecord record) : base(record, TableUtils) 
		{
		}

		#endregion

		#region Public Methods

		public BaseClasses.Data.ColumnValue GetID0Value()
		{
			return this.GetValue(TableUtils.ID0Column);
		}

		public int GetID0FieldValue()
		{
			// Converts the stored ColumnValue with ToInt32; GetID0Value gives the unconverted
			// value.
			return this.GetValue(TableUtils.ID0Column).ToInt32();
		}

		public BaseClasses.Data.ColumnValue GetNameValue()
		{
			return this.GetValue(TableUtils.NameColumn);
		}

		public string GetNameFieldValue()
		{
			return this.GetValue(TableUtils.NameColumn).ToString();
		}

		public void SetNameFieldValue(BaseClasses.Data.ColumnValue val)
		{
			this.SetValue(val, TableUtils.NameColumn);
		}

		public void SetNameFieldValue(String val)
		{
			// Wraps the string in a ColumnValue, so both overloads store through the same SetValue
			// call.
			BaseClasses.Data.ColumnValue cv = new BaseClasses.Data.ColumnValue(val);
			this.SetValue(cv, TableUtils.NameColumn);
		}

		#endregion

		#region Public Properties

		public int ID0
		{
			get
			{
				return this.GetValue(TableUtils.ID0Column).ToInt32();
			}
			set
			{
				BaseClasses.Data.ColumnValue cv = new BaseClasses.Data.ColumnValue(value);
				this.SetValue(cv, TableUtils.ID0Column);
			}
		}

		public bool ID0Specified
		{
			get
			{
				BaseClasses.Data.ColumnValue cv = this.GetValue(TableUtils.ID0Column);
				// A missing value and a null value both count as not specified.
				if (cv == null || cv.IsNull)
				{
					return false;
				}
				return true;
			}
		}

		public string ID0Default
		{
			get
			{
				// Read from the column definition, not from this record's current value.
				return TableUtils.ID0Column.DefaultValue;
			}
		}

		public string Name
		{
			get
			{
				return this.GetValue(TableUtils.NameColumn).ToString();
			}
			set
			{
				BaseClasses.Data.ColumnValue cv = new BaseClasses.Data.ColumnValue(value);
				this.SetValue(cv, TableUtils.NameColumn);
			}
		}

		public bool NameSpecified
		{
			get
			{
				BaseClasses.Data.ColumnValue cv = this.GetValue(TableUtils.NameColumn);
				if (cv == null || cv.IsNull)
				{
					return false;
				}
				return true;
			}
		}

		public string NameDefault
		{
			get
			{
				return TableUtils.NameColumn.DefaultValue;
			}
		}

		#endregion


		#region Static Members

		/// <summary>
		/// Every record shares this field, and both constructors pass it to the base class.
		/// </summary>
		public static readonly DepartmentsTable TableUtils = DepartmentsTable.Instance;
		#endregion

	}
	}
