/*
 * Shows one application of the selected job opening as read-only text. The parent table sets
 * DataSource and calls DataBind for each row, which fills six literals and, when the record has
 * IsCreated set, stores its key XML in ViewState as RecordUniqueId. On a later postback LoadData
 * reads the record again by that key, and SaveData and Delete both depend on it.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;

#endregion

namespace JobApplication.UI.Controls.ShowJobOpeningsDetailTableBelow
{
// Base class for the ApplicationsTableControlRow control on the ShowJobOpeningsDetailTableBelow
// page: one application of the selected job opening, read only.
// Do not modify this class. Instead override any method in ApplicationsTableControlRow.
public class BaseApplicationsTableControlRow : BaseApplicationRecordControl
{
    public virtual void LoadData()
    {
        // Without a stored key, an empty new record is used, so SaveData writes it only if some
        // value was changed on it.
        if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            this.DataSource = BaseApplicationsTable.GetRecord(this.RecordUniqueId, true);
        else
            this.DataSource = new ApplicationsRecord();
    }

    public override void DataBind()
    {
        base.DataBind();

        // Make sure that the DataSource is initialized.
        if (this.DataSource == null) return;

        this.SetText(this.FirstName, BaseApplicationsTable.FirstName);
        this.SetText(this.LastName, BaseApplicationsTable.LastName);
        this.SetText(this.City, BaseApplicationsTable.City);
        this.SetText(this.State, BaseApplicationsTable.State);
        this.SetText(this.EmailAddress, BaseApplicationsTable.EmailAddress);
        this.SetText(this.AvaliableToStart, BaseApplicationsTable.AvaliableToStart);

        // IsNewRecord is reset on every bind. Only a record with IsCreated set gets false and has
        // its key stored.
        this.IsNewRecord = true;
        if (this.DataSource.IsCreated)
        {
            this.IsNewRecord = false;
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
    }

    // Shows the field, HTML-encoded; &nbsp; keeps an empty cell.
    public virtual void SetText(Literal literal, BaseColumn column)
    {
        // Encoding makes markup in a field value show as text.
        string formattedValue = HttpUtility.HtmlEncode(this.DataSource.Format(column));
        literal.Text = formattedValue.Trim().Length == 0 ? "&nbsp;" : formattedValue;
    }

    // The fields are shown read only, so only a changed record (by code) is written.
    public virtual void SaveData()
    {
        // DataSource is replaced by a fresh read from the stored key, so nothing typed on the page
        // is written back. A save happens only when the record changed.
        this.LoadData();
        if (this.DataSource.IsAnyValueChanged)
            this.DataSource.Save();
    }

    public virtual void Delete()
    {
        // The flag lives in a field that defaults to true, not in ViewState, so it is false only
        // after DataBind ran on this instance with a created record.
        if (this.IsNewRecord) return;
        BaseApplicationsTable.DeleteRecord(KeyValue.XmlToKey(this.RecordUniqueId));
    }

    public string RecordUniqueId
    {
        // The table's InDeletedRecordIds matches this value wrapped in brackets.
        get { return (string)this.ViewState["BaseApplicationsTableControlRow_Rec"]; }
        set { this.ViewState["BaseApplicationsTableControlRow_Rec"] = value; }
    }

    private ApplicationsRecord _DataSource;
    public ApplicationsRecord DataSource
    {
        get { return this._DataSource; }
        set { this._DataSource = value; }
    }

    private bool _IsNewRecord = true;
    public virtual bool IsNewRecord
    {
        get { return this._IsNewRecord; }
        set { this._IsNewRecord = value; }
    }

    /// <summary>
    /// Each accessor searches the row's controls again on every call. If a literal is missing,
    /// SetText throws NullReferenceException.
    /// </summary>
    public Literal FirstName { get { return (Literal)MiscUtils.FindControlRecursively(this, "FirstName"); } }
    public Literal LastName { get { return (Literal)MiscUtils.FindControlRecursively(this, "LastName"); } }
    public Literal City { get { return (Literal)MiscUtils.FindControlRecursively(this, "City"); } }
    public Literal State { get { return (Literal)MiscUtils.FindControlRecursively(this, "State"); } }
    public Literal EmailAddress { get { return (Literal)MiscUtils.FindControlRecursively(this, "EmailAddress"); } }
    public Literal AvaliableToStart { get { return (Literal)MiscUtils.FindControlRecursively(this, "AvaliableToStart"); } }
}
}
