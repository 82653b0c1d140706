using System;
using System.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Business;

namespace JobApplication.UI.Controls.SelectJobOpenings
{
  #region Class JobApplication.UI.Controls.SelectJobOpenings.BaseDepartmentsRecordControl

/// <summary>
/// Shows one DepartmentsRecord, chosen by the DepartmentID key of the parent job opening record.
/// </summary>
public class BaseDepartmentsRecordControl : BaseApplicationRecordControl
{
  public BaseDepartmentsRecordControl()
  {
    PreRender += new EventHandler(Control_PreRender);
  }

  public virtual void LoadData()
  {
    WhereClause wc = CreateWhereClause();
    // An empty record is bound when the query is skipped, so the Name literal gets its default.
    if (wc == null || !wc.RunQuery) {
      this.DataSource = new JobApplication.Business.DepartmentsRecord();
      return;
    }
    DepartmentsRecord[] recList = BaseDepartmentsTable.GetRecords(wc, null, 0, 2);
    this.DataSource = recList.Length == 0 ? new JobApplication.Business.DepartmentsRecord() : recList[0];
  }

  public override void DataBind() {
    base.DataBind();
    // Make sure that the DataSource is initialized.
    if (this.DataSource == null) {
      return;
    }
    this.SetName();
  }

  public virtual void SetName()
  {
    if (this.DataSource != null && this.DataSource.NameSpecified) 
    {
      // A Literal renders its text as markup, so the stored name is HTML-encoded first.
      Name.Text = System.Web.HttpUtility.HtmlEncode(this.DataSource.Format(BaseDepartmentsTable.Name));
    }
    else 
    {
      Name.Text = BaseDepartmentsTable.Name.Format(BaseDepartmentsTable.Name.DefaultValue);
    }
    if ((Name.Text == null) || (Name.Text.Trim().Length == 0)) 
    {
      Name.Text = "&nbsp;";
    }
  }

  // The department is shown read only, so nothing of it is saved: it is reloaded for the record.
  public virtual void SaveData()
  {
    LoadData();
    this.DataChanged = true;
    this.ResetData = true;
  }

  public virtual WhereClause CreateWhereClause()
  {
    DepartmentsTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    JobOpeningsRecordControl parentControl = MiscUtils.FindControlRecursively(this.Page, "JobOpeningsRecordControl") as JobOpeningsRecordControl;
    if (parentControl != null && parentControl.GetRecord() != null)
    {
      wc.iAND(BaseDepartmentsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, parentControl.GetRecord().DepartmentID.ToString());
    }
    else
    {
      // A cleared RunQuery makes LoadData bind an empty DepartmentsRecord.
      wc.RunQuery = false;
    }
    return wc;
  }

  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {
    try {
      DbUtils.StartTransaction();
      if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
        this.LoadData();
        this.DataBind();
      }
    } catch (Exception ex) {
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
  }

  public virtual bool DataChanged {
    get { return _DataChanged; }
    set { _DataChanged = value; }
  }

  public virtual bool ResetData {
    get { return _ResetData; }
    set { _ResetData = value; }
  }

  public DepartmentsRecord DataSource {
    get { return _DataSource; }
    set { _DataSource = value; }
  }

  public System.Web.UI.WebControls.Literal Name {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Name");
    }
  }

  public new JobApplication.UI.BaseApplicationPage Page {
    get { return ((JobApplication.UI.BaseApplicationPage)(base.Page)); }
  }

  private bool _DataChanged;
  private bool _ResetData;
  private DepartmentsRecord _DataSource;
}

  #endregion

  #region Class JobApplication.UI.Controls.SelectJobOpenings.DepartmentsRecordControl

/// <summary>
/// Empty subclass; overrides of the base behaviour go here.
/// </summary>
public class DepartmentsRecordControl : BaseDepartmentsRecordControl
{
}

  #endregion
}
