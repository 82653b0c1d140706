/*
 * Lists the applications of the job opening shown by a JobOpeningsRecordControl elsewhere on the
 * page, sorted by last name and paged. Init resets the sort and the page. PreRender, inside a
 * transaction, reloads and rebinds when the page is refreshed or DataChanged or ResetData is set.
 * LoadData filters on the parent record and fetches one batch, DataBind hands each record to a row
 * control, and SaveData deletes rows queued in DeletedRecordIds and saves the other visible rows.
 * Errors during the reload reach the user as a script alert rather than an exception.
 */
#region Imports
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Business;
#endregion

namespace JobApplication.UI.Controls.SearchJobOpenings
{
#region ApplicationsTableControl
/// <summary>
/// The applications for the job opening shown by the JobOpeningsRecordControl on the same page.
/// Its rows copy, edit, view and delete them.
/// </summary>
public class BaseApplicationsTableControl : BaseApplicationTableControl
{
    public BaseApplicationsTableControl()
    {
        // Postback event handlers run between Init and PreRender, so flags they set, such as
        // DataChanged, are seen when PreRender decides whether to reload.
        this.Init += new EventHandler(Control_Init);
        this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
        this.ResetControl();
    }

    public virtual void LoadData()
    {
        WhereClause wc = this.CreateWhereClause();
        // Without a job opening there are no applications to list.
        if (wc != null && !wc.RunQuery)
        {
            // An empty array rather than null, so DataBind still binds the repeater, and rows from
            // an earlier request are cleared.
            this.DataSource = new ApplicationsRecord[0];
            return;
        }
        // Fetches page PageIndex of at most BaseTable.MAX_BATCH_SIZE records; with PageIndex 0
        // that is the first batch.
        this.DataSource = BaseApplicationsTable.GetRecords(wc, this.CreateOrderBy(), this.PageIndex, BaseTable.MAX_BATCH_SIZE);
    }

    public override void DataBind()
    {
        base.DataBind();

        // Make sure that the DataSource is initialized.
        if (this.DataSource == null) return;

        Repeater rep = (Repeater)this.FindControl("ApplicationsTableControlRepeater");
        if (rep == null) return;

        rep.DataSource = this.DataSource;
        rep.DataBind();

        int index = 0;
        foreach (RepeaterItem repItem in rep.Items)
        {
            // Loop through all rows in the table, set its DataSource and call DataBind().
            ApplicationsTableControlRow recControl = (ApplicationsTableControlRow)repItem.FindControl("ApplicationsTableControlRow");
            // Repeater items come in the same order as DataSource, so the index-th item takes the
            // index-th record.
            recControl.DataSource = this.DataSource[index];
            recControl.DataBind();
            // A row queued for deletion stays hidden until SaveData removes its record.
            recControl.Visible = !this.InDeletedRecordIds(recControl);
            index++;
        }
    }

    // The applications are sorted by last name, and shown from the first one on.
    public virtual void ResetControl()
    {
        this.CurrentSortOrder = new OrderBy(true, true);
        // LastName ascending is the only sort column.
        this.CurrentSortOrder.Add(BaseApplicationsTable.LastName, OrderByItem.OrderDir.Asc);
        this.PageIndex = 0;
    }

    public virtual void SaveData()
    {
        foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls())
        {
            if (this.InDeletedRecordIds(recCtl))
            {
                // Queued rows are deleted and never saved. Hidden rows that are not queued are
                // neither saved nor deleted.
                recCtl.Delete();
            }
            else if (recCtl.Visible)
            {
                recCtl.SaveData();
            }
        }
        // These flags make PreRender reload from the database; the delete queue is emptied so the
        // same ids are not deleted twice.
        this.DataChanged = true;
        this.ResetData = true;
        this.DeletedRecordIds = null;
    }

    public virtual OrderBy CreateOrderBy()
    {
        return this.CurrentSortOrder;
    }

    public virtual WhereClause CreateWhereClause()
    {
        // Clears any join left on the shared table instance, so only the filter built here
        // applies.
        ApplicationsTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();

        // The applications whose JobOpeningID is the ID0 of the job opening shown.
        JobOpeningsRecordControl parentRecordControl = (JobOpeningsRecordControl)this.Page.FindControlRecursively("JobOpeningsRecordControl");
        JobOpeningsRecord parentRecord = parentRecordControl == null ? null : parentRecordControl.GetRecord();
        // An unsaved parent record has no ID0 in the database yet, so the query is turned off
        // instead of run.
        if (parentRecord != null && parentRecord.IsCreated)
        {
            wc.iAND(BaseApplicationsTable.JobOpeningID, BaseFilter.ComparisonOperator.EqualsTo, parentRecord.ID0.ToString());
        }
        else
        {
            // LoadData sees RunQuery false and binds an empty array.
            wc.RunQuery = false;
        }
        return wc;
    }

    protected virtual bool InDeletedRecordIds(ApplicationsTableControlRow rec)
    {
        if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            return false;
        // Each key is searched for in brackets, so a row keyed 1 does not match a list "[12]":
        // IndexOf("[1]") is -1.
        return this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0;
    }

    public ApplicationsTableControlRow[] GetRecordControls()
    {
        ArrayList recList = new ArrayList();
        Repeater rep = (Repeater)this.FindControl("ApplicationsTableControlRepeater");
        if (rep != null)
        {
            foreach (RepeaterItem repItem in rep.Items)
                recList.Add(repItem.FindControl("ApplicationsTableControlRow"));
        }
        // When the repeater is missing, the array is empty rather than null.
        return (ApplicationsTableControlRow[])recList.ToArray(typeof(ApplicationsTableControlRow));
    }

    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
        try
        {
            DbUtils.StartTransaction();
            // The reload is skipped when the page has an error, so the controls keep what was
            // posted.
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
            {
                this.LoadData();
                this.DataBind();
            }
        }
        catch (Exception ex)
        {
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            // The transaction is ended whether the reload succeeded or failed.
            DbUtils.EndTransaction();
        }
    }

    private ApplicationsRecord[] _DataSource;
    public ApplicationsRecord[] DataSource
    {
        get { return this._DataSource; }
        set { this._DataSource = value; }
    }

    private OrderBy _CurrentSortOrder;
    public OrderBy CurrentSortOrder
    {
        get { return this._CurrentSortOrder; }
        set { this._CurrentSortOrder = value; }
    }

    private int _PageIndex;
    public int PageIndex
    {
        get { return this._PageIndex; }
        set { this._PageIndex = value; }
    }

    private bool _DataChanged;
    public bool DataChanged
    {
        get { return this._DataChanged; }
        set { this._DataChanged = value; }
    }

    private bool _ResetData;
    public bool ResetData
    {
        get { return this._ResetData; }
        set { this._ResetData = value; }
    }

    /// <summary>
    /// Bracketed keys of the rows to delete on the next SaveData; null or empty means none.
    /// </summary>
    private string _DeletedRecordIds;
    public string DeletedRecordIds
    {
        get { return this._DeletedRecordIds; }
        set { this._DeletedRecordIds = value; }
    }

    new public BaseApplicationPage Page
    {
        get { return (BaseApplicationPage)base.Page; }
    }
}
#endregion

#region ApplicationsTableControl
/// <summary>
/// Adds no members, so every behaviour of the applications table comes from BaseApplicationsTableControl.
/// </summary>
public class ApplicationsTableControl : BaseApplicationsTableControl
{
}
#endregion
}
