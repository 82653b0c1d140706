#region "Using"

using System;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;

#endregion

namespace JobApplication.UI.Controls.ShowJobOpeningsRecordInTable
{
// Base class for the PositionsRecordControl control on the ShowJobOpeningsRecordInTable.aspx page:
// the position of the job opening of the row that holds it, shown read only.
// Do not modify this class. Instead override any method in PositionsRecordControl.
public class BasePositionsRecordControl : BaseApplicationRecordControl
{
    private bool _DataChanged;
    private bool _ResetData;
    private JobApplication.Business.PositionsRecord _DataSource;

    public BasePositionsRecordControl()
    {
        this.PreRender += new EventHandler(Control_PreRender);
    }

    public virtual void LoadData()
    {
        // get the WhereClause for loading data into this control. 
        WhereClause wc = this.CreateWhereClause();

        if (wc == null || !wc.RunQuery)
        {
            // Initialize an empty record object if the wehereclause is empty
            this.DataSource = new JobApplication.Business.PositionsRecord();
            return;
        }

        PositionsRecord[] rda = JobApplication.Business.BasePositionsTable.GetRecords(wc, null, 0, 2);
        this.DataSource = rda.Length == 0 ? new JobApplication.Business.PositionsRecord() : rda[0];
    }

    public override void DataBind()
    {
        base.DataBind();

        // Make sure that the DataSource is initialized.
        if (this.DataSource == null)
        {
			return;
        }

        this.SetTitle();
    }

    public virtual void SetTitle()
    {
        if (this.DataSource != null && this.DataSource.TitleSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.PositionsTable.Title);
            // A Literal writes its text as raw HTML, so the title must be encoded here.
            this.Title.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
        }
        else
        {
            this.Title.Text = JobApplication.Business.PositionsTable.Title.Format(JobApplication.Business.PositionsTable.Title.DefaultValue);
        }

        // Rather than setting the text to blank, we are setting it to &nbsp; which is Html Space.
        if (this.Title.Text == null || this.Title.Text.Trim().Length == 0)
        {
            this.Title.Text = "&nbsp;";
        }
    }

    // The position is shown read only, so nothing of it is saved: it is reloaded for the row.
    public virtual void SaveData()
    {
        this.LoadData();
        this.DataChanged = true;
        this.ResetData = true;
    }

    public virtual BaseClasses.Data.WhereClause CreateWhereClause()
    {
        // Remove any joins that may have been added to the inner filter
        JobApplication.Business.PositionsTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();

        // The position whose ID0 is the JobPosition of the parent row.
        JobOpeningsTableControlRow parentControl = MiscUtils.GetParentControlObject(this, "JobOpeningsTableControlRow") as JobOpeningsTableControlRow;
        if (parentControl != null && parentControl.GetRecord() != null)
        {
            wc.iAND(JobApplication.Business.PositionsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo,
                    parentControl.GetRecord().JobPosition.ToString());
        }
        else
        {
            wc.RunQuery = false;
        }
        return wc;
    }

    protected virtual void Control_PreRender(object sender, EventArgs e)
    {
        try
        {
            DbUtils.StartTransaction();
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
            DbUtils.EndTransaction();
        }
    }

    public virtual bool DataChanged
    {
        get {return this._DataChanged;}
        set {this._DataChanged = value;}
    }

    public virtual bool ResetData
    {
        get {return this._ResetData;}
        set {this._ResetData = value;}
    }

    public JobApplication.Business.PositionsRecord DataSource
    {
        get {return this._DataSource;}
        set {this._DataSource = value;}
    }

    public System.Web.UI.WebControls.Literal Title
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "Title")));
        }
    }

    new public JobApplication.UI.BaseApplicationPage Page
    {
        get
        {
            return ((BaseApplicationPage)base.Page);
        }
    }
}
}
