using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace JobApplication.UI
{
    // *********************************************************************
    //  BaseApplicationRecordControl
    //
    //  This class is the "Base" class for all of the RecordControls (single
    //  records and the rows of table controls) used in the web site.  The
    //  URL expressions, the session helpers and the Save/Clear session hooks
    //  are the ones of BaseApplicationTableControl, so one piece of code
    //  serves both.
    //
    // **********************************************************************

    public class BaseApplicationRecordControl : BaseApplicationTableControl
    {
        private Hashtable _previousUIData = new Hashtable();

        // What the user had entered in this row before the table was rebuilt (for instance when
        // a row is added), keyed by control ID; the row's Set methods show it again.
        public virtual Hashtable PreviousUIData
        {
            get { return _previousUIData; }
            set { _previousUIData = value; }
        }

        // The values now in this record's input controls, keyed by control ID. Child tables keep
        // their own.
        public virtual Hashtable PreservedUIData()
        {
            Hashtable data = new Hashtable();
            AddUIData(this, data);
            return data;
        }

        private static void AddUIData(Control parent, Hashtable data)
        {
            foreach (Control c in parent.Controls)
            {
                if (c.ID != null)
                {
                    if (c is ListControl) data[c.ID] = ((ListControl)c).SelectedValue;
                    else if (c is CheckBox) data[c.ID] = ((CheckBox)c).Checked;
                    else if (c is TextBox) data[c.ID] = ((TextBox)c).Text;
                }
                if (!(c is BaseApplicationTableControl)) AddUIData(c, data);
            }
        }
    }
}
