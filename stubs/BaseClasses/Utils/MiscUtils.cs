// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Data;

namespace BaseClasses.Utils
{
    public class MiscUtils
    {
        /// <summary>The control with this ID in root's subtree (root included), the shallowest first; null when none.</summary>
        public static Control FindControlRecursively(Control root, string id)
        {
            if (root == null) return null;
            Queue<Control> queue = new Queue<Control>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                Control c = queue.Dequeue();
                if (c.ID == id) return c;
                foreach (Control child in c.Controls) queue.Enqueue(child);
            }
            return null;
        }

        /// <summary>The nearest ancestor with this ID, or null.</summary>
        public static object GetParentControlObject(Control control, string id)
        {
            for (Control c = control.Parent; c != null; c = c.Parent)
                if (c.ID == id) return c;
            return null;
        }

        /// <summary>Shows the message in an alert box when the page loads in the browser.</summary>
        public static void RegisterJScriptAlert(Control control, string key, string message)
        {
            string script = "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');";
            Page page = control.Page;
            ScriptManager manager = ScriptManager.GetCurrent(page);
            if (manager != null && manager.IsInAsyncPostBack)
                ScriptManager.RegisterStartupScript(page, typeof(Page), key, script, true);
            else
                page.ClientScript.RegisterStartupScript(typeof(Page), key, script, true);
        }

        /// <summary>True for a value other than empty and the "--ANY--" / "--PLEASE_SELECT--" choices.</summary>
        public static bool IsValueSelected(string value)
        {
            return !string.IsNullOrEmpty(value) && value != "--ANY--" && value != "--PLEASE_SELECT--";
        }

        public static bool IsValueSelected(Control control)
        {
            ListControl list = control as ListControl;
            if (list != null)
            {
                foreach (ListItem item in list.Items)
                    if (item.Selected && IsValueSelected(item.Value)) return true;
                return false;
            }
            return IsValueSelected(ValueOf(control));
        }

        private static string ValueOf(Control control)
        {
            if (control is ListControl) return ((ListControl)control).SelectedValue;
            if (control is ITextControl) return ((ITextControl)control).Text;
            if (control is HiddenField) return ((HiddenField)control).Value;
            return null;
        }

        /// <summary>The control's value, or the fallback when it has none.</summary>
        public static string GetSelectedValue(Control control, string fallback)
        {
            string value = ValueOf(control);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        public static ArrayList GetSelectedValueList(ListControl list)
        {
            return GetSelectedValueList(list, null);
        }

        /// <summary>The selected values of a (multi-select) list, or the fallback when none is selected.</summary>
        public static ArrayList GetSelectedValueList(ListControl list, ArrayList fallback)
        {
            ArrayList values = new ArrayList();
            foreach (ListItem item in list.Items)
                if (item.Selected && IsValueSelected(item.Value)) values.Add(item.Value);
            return values.Count == 0 && fallback != null ? fallback : values;
        }

        /// <summary>Selects the item with this value; false when the list has none.</summary>
        public static bool SetSelectedValue(ListControl list, string value)
        {
            return Select(list, list.Items.FindByValue(value));
        }

        /// <summary>Selects the items with these values; false when the list has none of them.</summary>
        public static bool SetSelectedValue(ListControl list, ArrayList values)
        {
            bool found = false;
            if (values == null) return false;
            foreach (object value in values)
            {
                ListItem item = list.Items.FindByValue(Convert.ToString(value));
                if (item != null) found = item.Selected = true;
            }
            return found;
        }

        /// <summary>Selects the item with this text; false when the list has none.</summary>
        public static bool SetSelectedDisplayText(ListControl list, string text)
        {
            return Select(list, list.Items.FindByText(text));
        }

        private static bool Select(ListControl list, ListItem item)
        {
            if (item == null) return false;
            if (!(list is ListBox) || ((ListBox)list).SelectionMode == ListSelectionMode.Single) list.ClearSelection();
            item.Selected = true;
            return true;
        }

        /// <summary>The value the browser posted for the drop-down.</summary>
        public static string GetValueSelectedPageRequest(DropDownList list)
        {
            return HttpContext.Current.Request.Form[list.UniqueID];
        }

        /// <summary>The shown value of one field of one record; the table is named by its class's assembly-qualified name.</summary>
        public static string GetFieldData(string tableTypeName, string recordId, string columnName)
        {
            BaseTable table = BaseTable.GetTable(tableTypeName);
            BaseRecord record = table.GetRecordData(recordId, false);
            return record.Format(table.TableDefinition.ColumnList.GetByUniqueName(columnName));
        }
    }
}
