/*
 * Drives a paged, sortable grid of education records that belong to the application record shown
 * by ApplicationsRecordControl on the same page. Paging, sort order and the list of rows hidden
 * for deletion are kept in fields. Control_Init seeds those fields from session, LoadViewState and
 * SaveViewState carry them across postbacks, and SaveControlsToSession writes them back. Most
 * event handlers only change this state and raise DataChanged or ResetData; Control_PreRender then
 * calls LoadData to filter, count, clamp the page and fetch rows, and DataBind pushes each record
 * into its repeater row. The export, PDF and Word handlers reuse the same filter and sort to
 * stream a file, and FormatSuggestions trims a matched value for type-ahead display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using FredCK.FCKeditorV2;

using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.ShowApplications
{
// Base class for the EducationTableControl control on the ShowApplications page.
// Do not modify this class. Instead change the class
// <see cref="EducationTableControl"/>.
public class BaseEducationTableControl : JobApplication.UI.BaseApplicationTableControl
{

private string parentSelectedKeyValue;
/// <summary>
/// Holds comma-separated "[id]" tokens for rows hidden by deferred deletion. AddToDeletedRecordIds
/// builds it, InDeletedRecordIds searches it, SaveData deletes the matching rows and then clears
/// it.
/// </summary>
private string _DeletedRecordIds;
private int _PageSize;
/// <summary>
/// Zero-based page number. Handlers may push it past the last page or below zero; LoadData clamps
/// it once the record count is known.
/// </summary>
private int _PageIndex;
private int _TotalRecords;
private int _TotalPages;
/// <summary>
/// Set by the LastPage click, because the last index is unknown until LoadData counts the records;
/// LoadData then moves PageIndex to TotalPages - 1.
/// </summary>
private bool _DisplayLastPage;
/// <summary>
/// Either DataChanged or ResetData makes Control_PreRender run LoadData and DataBind. ResetData
/// also stops AddNewRecords from carrying over unsaved new rows, and it is raised after saves and
/// deletes.
/// </summary>
private bool _DataChanged;
private bool _ResetData;
/// <summary>
/// Number of blank rows to put at the top on the next LoadData. AddNewRecords consumes it and sets
/// it back to 0.
/// </summary>
private int _AddNewRecord;
private OrderBy _CurrentSortOrder;
private EducationRecord[] _DataSource;
/// <summary>
/// Preserved per-row UI values, kept in the same order as DataSource so that DataBind can hand
/// entry i to row i.
/// </summary>
private System.Collections.Generic.List<Hashtable> _UIData = new System.Collections.Generic.List<Hashtable>();
        

#region "Constructor and initialization code"

public BaseEducationTableControl()
{
      // Wires the three lifecycle steps: Init restores state, Load attaches handlers, and
      // PreRender loads and binds data after every event handler has run.
      this.Init += new EventHandler(Control_Init);
      this.Load += new System.EventHandler(Control_Load);
      this.PreRender += new System.EventHandler(Control_PreRender);
}

/// <summary>
/// Runs before LoadViewState on a postback, so values restored from view state replace the session
/// values set here. Missing session values fall back to page size "10" and page index "0".
/// </summary>
protected virtual void Control_Init(object sender, System.EventArgs e)
{
      // Restore the sort order from the session.
      if (InSession(this, "Order_By")) {
        this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      } else {
        this.CurrentSortOrder = new OrderBy(true, true);
      }

      this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
      this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
      
      // Removing the keys right after reading them means a saved session state seeds only the next
      // Init. Later requests rely on view state or on the defaults.
      this.ClearControlsFromSession();
}

/// <summary>
/// Postback event handlers fire after Load, so every handler they need must be attached here on
/// each request, or the click would be ignored.
/// </summary>
protected virtual void Control_Load(object sender, System.EventArgs e)
{
      // Show confirmation message on Click
      this.SaveControlsToSession_Ajax();
      
      // If the user cancels the browser confirm dialog, the onClick returns false and no postback
      // reaches EducationDeleteButton_Click.
      this.EducationDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
  
      // Setup the pagination events.
      EducationPagination.FirstPage.Click += new ImageClickEventHandler(EducationPagination_FirstPage_Click);
      EducationPagination.LastPage.Click += new ImageClickEventHandler(EducationPagination_LastPage_Click);
      EducationPagination.NextPage.Click += new ImageClickEventHandler(EducationPagination_NextPage_Click);
      EducationPagination.PageSizeButton.Click += new EventHandler(EducationPagination_PageSizeButton_Click);
      EducationPagination.PreviousPage.Click += new ImageClickEventHandler(EducationPagination_PreviousPage_Click);

      // Setup the sorting events.
      AttendedFromLabel.Click += new EventHandler(AttendedFromLabel_Click);
      AttendedToLabel.Click += new EventHandler(AttendedToLabel_Click);
      CreditHoursCompletedLabel.Click += new EventHandler(CreditHoursCompletedLabel_Click);
      GraduateLabel.Click += new EventHandler(GraduateLabel_Click);
      MajorLabel.Click += new EventHandler(MajorLabel_Click);
      MinorLabel.Click += new EventHandler(MinorLabel_Click);
      SchoolLocationLabel1.Click += new EventHandler(SchoolLocationLabel1_Click);
      SchoolNameLabel1.Click += new EventHandler(SchoolNameLabel1_Click);
  
      // Setup the button events.
      this.EducationDeleteButton.Click += new ImageClickEventHandler(this.EducationDeleteButton_Click);
      this.EducationExportCSVButton.Click += new ImageClickEventHandler(this.EducationExportCSVButton_Click);
      this.EducationExportExcelButton.Click += new ImageClickEventHandler(this.EducationExportExcelButton_Click);
      this.EducationImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=Education";
      // Opens the import page in a centred popup and returns false, so this click never posts the
      // form. For example, with availWidth 1920 the left edge is (1920 - 700) / 2 = 610.
      this.EducationImportButton.Attributes["onClick"] = "window.open('" +Page.EncryptUrlParameter( this.EducationImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
      this.EducationImportButton.Click += new ImageClickEventHandler(this.EducationImportButton_Click);
      this.EducationPDFButton.Click += new ImageClickEventHandler(this.EducationPDFButton_Click);
      this.EducationRefreshButton.Click += new ImageClickEventHandler(this.EducationRefreshButton_Click);
      this.EducationResetButton.Click += new ImageClickEventHandler(this.EducationResetButton_Click);
      this.EducationWordButton.Click += new ImageClickEventHandler(this.EducationWordButton_Click);

}

#endregion

#region "Public properties"

public System.Collections.Generic.List<Hashtable> UIData {
  get {
    return this._UIData;
  }
  set {
    this._UIData = value;
  }
}

public int PageSize {
  get {
    return this._PageSize;
  }
  set {
    this._PageSize = value;
  }
}

public int PageIndex {
  get {
    return this._PageIndex;
  }
  set {
    this._PageIndex = value;
  }
}

/// <summary>
/// Setting this also recomputes TotalPages, so PageSize must already be set. For example, 23
/// records at PageSize 10 give ceil(2.3) = 3 pages. When PageSize is 0 or less, TotalPages keeps
/// its previous value.
/// </summary>
public int TotalRecords {
  get {
    return this._TotalRecords;
  }
  set {
    if (this.PageSize > 0)
        this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
    this._TotalRecords = value;
  }
}

public int TotalPages {
  get {
    return this._TotalPages;
  }
  set {
    this._TotalPages = value;
  }
}

public bool DisplayLastPage {
  get {
    return this._DisplayLastPage;
  }
  set {
    this._DisplayLastPage = value;
  }
}

public bool DataChanged {
  get {
    return this._DataChanged;
  }
  set {
    this._DataChanged = value;
  }
}

public bool ResetData {
  get {
    return this._ResetData;
  }
  set {
    this._ResetData = value;
  }
}

public int AddNewRecord {
  get {
    return this._AddNewRecord;
  }
  set {
    this._AddNewRecord = value;
  }
}

public OrderBy CurrentSortOrder {
  get {
    return this._CurrentSortOrder;
  }
  set {
    this._CurrentSortOrder = value;
  }
}

public EducationRecord[] DataSource {
  get {
    return this._DataSource;
  }
  set {
    this._DataSource = value;
  }
}

public string ParentSelectedKeyValue {
  get {
    return this.parentSelectedKeyValue;
  }
  set {
    this.parentSelectedKeyValue = value;
  }
}

#endregion

#region "Event handlers"

/// <summary>
/// The paging handlers change only PageIndex or DisplayLastPage and raise DataChanged; the rows are
/// fetched later in Control_PreRender. Any exception marks the page as in error and shows its
/// message as an alert.
/// </summary>
public virtual void EducationPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    
    try {
    
      this.PageIndex = 0;
      this.DataChanged = true;
    
    } catch (Exception ex) {
    
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

}

public virtual void EducationPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    
    try {
    
      this.DisplayLastPage = true;
      this.DataChanged = true;
    
    } catch (Exception ex) {
    
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

}

/// <summary>
/// The index is not bounded here. For example, index 2 of 3 pages becomes 3, and LoadData clamps it
/// back to 2.
/// </summary>
public virtual void EducationPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    
    try {
    
      this.PageIndex += 1;
      this.DataChanged = true;
    
    } catch (Exception ex) {
    
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

}

/// <summary>
/// CurrentPage text is one-based, so 1 is subtracted; for example, "3" becomes index 2. Text that
/// is not a number makes Convert.ToInt32 throw, and the catch turns that into an alert.
/// </summary>
public virtual void EducationPagination_PageSizeButton_Click(object sender, System.EventArgs args) {
    
    try {
    
      this.DataChanged = true;
      this.PageSize = System.Convert.ToInt32(this.EducationPagination.PageSize.Text);
      this.PageIndex = System.Convert.ToInt32(this.EducationPagination.CurrentPage.Text) - 1;
    
    } catch (Exception ex) {
    
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

}

public virtual void EducationPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    
    try {
    
      // Decrements only above zero, so on the first page a click changes nothing and triggers no
      // reload.
      if (this.PageIndex > 0) {
        this.PageIndex -= 1;
        this.DataChanged = true;
      }
    
    } catch (Exception ex) {
    
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

}

/// <summary>
/// The same pattern serves every sortable column header. If the column is not in the current order,
/// the whole order is replaced by this column ascending; otherwise that column's direction is
/// flipped. Clicking the same header twice therefore gives ascending and then descending, and
/// clicking another header drops the earlier sort.
/// </summary>
public virtual void AttendedFromLabel_Click(object sender, System.EventArgs args) {
    
    OrderByItem sd = CurrentSortOrder.Find(EducationTable.AttendedFrom);
    if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EducationTable.AttendedFrom, OrderByItem.OrderDir.Asc);
    } else {
        sd.Reverse();
    }
    DataChanged = true;
    
}

public virtual void AttendedToLabel_Click(object sender, System.EventArgs args) {
    
    OrderByItem sd = CurrentSortOrder.Find(EducationTable.AttendedTo);
    if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EducationTable.AttendedTo, OrderByItem.OrderDir.Asc);
    } else {
        sd.Reverse();
    }
    DataChanged = true;
    
}

public virtual void CreditHoursCompletedLabel_Click(object sender, System.EventArgs args) {
    
    OrderByItem sd = CurrentSortOrder.Find(EducationTable.CreditHoursCompleted);
    if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EducationTable.CreditHoursCompleted, OrderByItem.OrderDir.Asc);
    } else {
        sd.Reverse();
    }
    DataChanged = true;
    
}

public virtual void GraduateLabel_Click(object sender, System.EventArgs args) {
    
    OrderByItem sd = CurrentSortOrder.Find(EducationTable.Graduate);
    if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EducationTable.Graduate, OrderByItem.OrderDir.Asc);
    } else {
        sd.Reverse();
    }
    DataChanged = true;
    
}

public virtual void MajorLabel_Click(object sender, System.EventArgs args) {
    
    OrderByItem sd = CurrentSortOrder.Find(EducationTable.Major);
    if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EducationTable.Major, OrderByItem.OrderDir.Asc);
    } else {
        sd.Reverse();
    }
    DataChanged = true;
    
}

public virtual void MinorLabel_Click(object sender, System.EventArgs args) {
    
    OrderByItem sd = CurrentSortOrder.Find(EducationTable.Minor);
    if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EducationTable.Minor, OrderByItem.OrderDir.Asc);
    } else {
        sd.Reverse();
    }
    DataChanged = true;
    
}

public virtual void SchoolLocationLabel1_Click(object sender, System.EventArgs args) {
    
    OrderByItem sd = CurrentSortOrder.Find(EducationTable.SchoolLocation);
    if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EducationTable.SchoolLocation, OrderByItem.OrderDir.Asc);
    } else {
        sd.Reverse();
    }
    DataChanged = true;
    
}

public virtual void SchoolNameLabel1_Click(object sender, System.EventArgs args) {
    
    OrderByItem sd = CurrentSortOrder.Find(EducationTable.SchoolName);
    if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EducationTable.SchoolName, OrderByItem.OrderDir.Asc);
    } else {
        sd.Reverse();
    }
    DataChanged = true;
    
}

/// <summary>
/// Deletes the checked rows immediately (deferDeletion false) inside one transaction. The deletion
/// is skipped when Page.IsPageRefresh is true. If no row is checked, DeleteSelectedRecords throws,
/// the transaction is rolled back and the message is shown as an alert.
/// </summary>
public virtual void EducationDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    
    try {
    
      DbUtils.StartTransaction();
  
      
      if (!this.Page.IsPageRefresh) {
        this.DeleteSelectedRecords(false);
      }
  
      this.Page.CommitTransaction(sender);

    } catch (Exception ex) {
    
      Page.RollBackTransaction(sender);

      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      // Runs on both success and failure, after CommitTransaction or RollBackTransaction.
      DbUtils.EndTransaction();
    }
}

/// <summary>
/// Uses the grid's filter and sort but no page index or size, so every row matching the parent
/// application is exported, not only the visible page.
/// </summary>
public virtual void EducationExportCSVButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    
    try {
    
      DbUtils.StartTransaction();
  
      BaseClasses.Data.WhereClause wc = null;
      
      wc = CreateWhereClause();
  
      
      BaseClasses.Data.OrderBy orderBy = null;
  
      // Create the OrderBy clause if one wasn't specified.
      
      orderBy = CreateOrderBy();
  
      BaseClasses.Data.BaseColumn[] cols = 
      {
        EducationTable.SchoolName,
        EducationTable.SchoolLocation,
        EducationTable.AttendedFrom,
        EducationTable.AttendedTo,
        EducationTable.CreditHoursCompleted,
        EducationTable.Graduate,
        EducationTable.Major,
        EducationTable.Minor,
        null
      };
  
      ExportDataToCSV exportData = new ExportDataToCSV(EducationTable.Instance, wc, orderBy, cols);
      exportData.Export(Page.Response);
  
      Page.CommitTransaction(sender);

    } catch (Exception ex) {
    
      Page.RollBackTransaction(sender);

      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
}

public virtual void EducationExportExcelButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    
    try {
    
      DbUtils.StartTransaction();
  
      BaseClasses.Data.WhereClause wc = null;
      
      wc = CreateWhereClause();
  
      
      BaseClasses.Data.OrderBy orderBy = null;
  
      // Create the OrderBy clause if one wasn't specified.
      
      orderBy = CreateOrderBy();
  
      // Each column gets an Excel format name: "Short Date" for the two attendance dates,
      // "Standard" for credit hours and "Default" for the text columns.
      ExportDataToExcel exportData = new ExportDataToExcel(EducationTable.Instance, wc, orderBy);
      exportData.AddColumn(new ExcelColumn(EducationTable.SchoolName, "Default"));
      exportData.AddColumn(new ExcelColumn(EducationTable.SchoolLocation, "Default"));
      exportData.AddColumn(new ExcelColumn(EducationTable.AttendedFrom, "Short Date"));
      exportData.AddColumn(new ExcelColumn(EducationTable.AttendedTo, "Short Date"));
      exportData.AddColumn(new ExcelColumn(EducationTable.CreditHoursCompleted, "Standard"));
      exportData.AddColumn(new ExcelColumn(EducationTable.Graduate, "Default"));
      exportData.AddColumn(new ExcelColumn(EducationTable.Major, "Default"));
      exportData.AddColumn(new ExcelColumn(EducationTable.Minor, "Default"));
      exportData.Export(Page.Response);
  
      Page.CommitTransaction(sender);

    } catch (Exception ex) {
    
      Page.RollBackTransaction(sender);

      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
}

public virtual void EducationImportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    
    try {
    
      DbUtils.StartTransaction();
  
  
      
      Page.CommitTransaction(sender);

    } catch (Exception ex) {
    
      Page.RollBackTransaction(sender);

      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
}

/// <summary>
/// Builds the PDF from the same filter and sort as the grid and sends it as a download. Any
/// exception rolls back the transaction and becomes an alert.
/// </summary>
public virtual void EducationPDFButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    
  try {
    DbUtils.StartTransaction();

    ReportTools.ReportCreator.PDFReport pdfReport = new ReportTools.ReportCreator.PDFReport();
    // The report template path is resolved by Server.MapPath relative to the current page.
    pdfReport.SpecificReportFileName = Page.Server.MapPath( "ShowApplications.EducationPDFButton.report");
    pdfReport.Title = "Education";
    pdfReport.AddColumn(EducationTable.SchoolName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${SchoolName}", ReportTools.Shared.ReportEnum.Align.Left, 30);
    pdfReport.AddColumn(EducationTable.SchoolLocation.Name, ReportTools.Shared.ReportEnum.Align.Left, "${SchoolLocation}", ReportTools.Shared.ReportEnum.Align.Left, 30);
    pdfReport.AddColumn(EducationTable.AttendedFrom.Name, ReportTools.Shared.ReportEnum.Align.Left, "${AttendedFrom}", ReportTools.Shared.ReportEnum.Align.Left, 20);
    pdfReport.AddColumn(EducationTable.AttendedTo.Name, ReportTools.Shared.ReportEnum.Align.Left, "${AttendedTo}", ReportTools.Shared.ReportEnum.Align.Left, 20);
    pdfReport.AddColumn(EducationTable.CreditHoursCompleted.Name, ReportTools.Shared.ReportEnum.Align.Right, "${CreditHoursCompleted}", ReportTools.Shared.ReportEnum.Align.Right, 20);
    pdfReport.AddColumn(EducationTable.Graduate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Graduate}", ReportTools.Shared.ReportEnum.Align.Left, 15);
    pdfReport.AddColumn(EducationTable.Major.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Major}", ReportTools.Shared.ReportEnum.Align.Left, 30);
    pdfReport.AddColumn(EducationTable.Minor.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Minor}", ReportTools.Shared.ReportEnum.Align.Left, 30);

    // Records are fetched 5000 at a time: iteration is passed as the page index and
    // recordsPerIteration as the page size.
    int recordsPerIteration = 5000;
    int recordsCounter = 0;
    pdfReport.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
    pdfReport.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

    EducationTable.GetColumnList();

    BaseClasses.Data.WhereClause wc = null;
    
    wc = CreateWhereClause();

    BaseClasses.Data.OrderBy orderBy = CreateOrderBy();

    int iteration = 0;
    // The count is taken once before the loop and bounds it. For example, 12000 matching records
    // give fetches of 5000, 5000 and 2000; recordsCounter then equals 12000 and the loop stops
    // after three queries.
    int totalNumberOfRecords = EducationTable.GetRecordCount(wc);
    JobApplication.Business.EducationRecord[] records = null;
    do
    {
      records = EducationTable.GetRecords(wc, orderBy, iteration, recordsPerIteration);
      // When there is no parent application record, RunQuery is false. No row is written, the loop
      // exits on its first pass, and the report has only its header.
      if (records != null && records.Length > 0 && wc.RunQuery)
      {
        foreach (EducationRecord record in records)
        {
           pdfReport.AddData("${SchoolName}", record.Format(EducationTable.SchoolName), ReportTools.Shared.ReportEnum.Align.Left, 100);
           pdfReport.AddData("${SchoolLocation}", record.Format(EducationTable.SchoolLocation), ReportTools.Shared.ReportEnum.Align.Left, 100);
           pdfReport.AddData("${AttendedFrom}", record.Format(EducationTable.AttendedFrom), ReportTools.Shared.ReportEnum.Align.Left, 100);
           pdfReport.AddData("${AttendedTo}", record.Format(EducationTable.AttendedTo), ReportTools.Shared.ReportEnum.Align.Left, 100);
           pdfReport.AddData("${CreditHoursCompleted}", record.Format(EducationTable.CreditHoursCompleted), ReportTools.Shared.ReportEnum.Align.Right, 100);
           pdfReport.AddData("${Graduate}", record.Format(EducationTable.Graduate), ReportTools.Shared.ReportEnum.Align.Left, 100);
           pdfReport.AddData("${Major}", record.Format(EducationTable.Major), ReportTools.Shared.ReportEnum.Align.Left, 100);
           pdfReport.AddData("${Minor}", record.Format(EducationTable.Minor), ReportTools.Shared.ReportEnum.Align.Left, 100);
          pdfReport.WriteRow();
        }
        iteration++;
        recordsCounter += records.Length;
      }
    } while (records != null && records.Length > 0 && recordsCounter < totalNumberOfRecords && wc.RunQuery);

    pdfReport.Close();
    // Sent as an attachment named from the title, giving "Education.pdf".
    NetUtils.WriteResponseBinaryAttachment(Page.Response, pdfReport.Title + ".pdf", pdfReport.ReportInByteArray, 0, true);

    Page.CommitTransaction(sender);
  } catch (Exception ex) {
    Page.RollBackTransaction(sender);
    Page.ErrorOnPage = true;

    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    DbUtils.EndTransaction();
  }
}

/// <summary>
/// Sets ResetData on the parent record control and on both child table controls so that each
/// reloads in its own PreRender. It also clears both tables' deferred-deletion lists from session
/// and from their fields, so rows hidden for deletion but not yet saved come back. If any of the
/// three controls is missing or of another type, the exception becomes an alert.
/// </summary>
public virtual void EducationRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    
    try {
    
      ApplicationsRecordControl thisControl1 = (ApplicationsRecordControl)this.Page.FindControlRecursively("ApplicationsRecordControl");
      thisControl1.ResetData = true;
      EducationTableControl thisControl = (EducationTableControl)this.Page.FindControlRecursively("EducationTableControl");
      thisControl.ResetData = true;
      thisControl.RemoveFromSession(thisControl, "DeletedRecordIds");
      thisControl.DeletedRecordIds = null;
      EmploymentHistoryTableControl thisControl2 = (EmploymentHistoryTableControl)this.Page.FindControlRecursively("EmploymentHistoryTableControl");
      thisControl2.ResetData = true;
      thisControl2.RemoveFromSession(thisControl2, "DeletedRecordIds");
      thisControl2.DeletedRecordIds = null;
    
    } catch (Exception ex) {
    
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

}

/// <summary>
/// Control_Init has already removed Order_By from session. Unless the key is saved again during
/// this request, the sort therefore falls back to a fresh default OrderBy.
/// </summary>
public virtual void EducationResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    
    try {
    
      this.CurrentSortOrder.Reset();
      if (InSession(this, "Order_By")) {
        this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      } else {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      this.DataChanged = true;
    
    } catch (Exception ex) {
    
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

}

/// <summary>
/// Works like the PDF handler: batches of 5000 with the same stop conditions. It finishes with
/// save() instead of Close() and sends the file as "Education.doc".
/// </summary>
public virtual void EducationWordButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    
    try {
    
      DbUtils.StartTransaction();

      ReportTools.ReportCreator.WordReport wordReport = new ReportTools.ReportCreator.WordReport();
      wordReport.SpecificReportFileName = Page.Server.MapPath( "ShowApplications.EducationWordButton.word");
      wordReport.Title = "Education";
      wordReport.AddColumn(EducationTable.SchoolName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${SchoolName}", ReportTools.Shared.ReportEnum.Align.Left, 30);
      wordReport.AddColumn(EducationTable.SchoolLocation.Name, ReportTools.Shared.ReportEnum.Align.Left, "${SchoolLocation}", ReportTools.Shared.ReportEnum.Align.Left, 30);
      wordReport.AddColumn(EducationTable.AttendedFrom.Name, ReportTools.Shared.ReportEnum.Align.Left, "${AttendedFrom}", ReportTools.Shared.ReportEnum.Align.Left, 20);
      wordReport.AddColumn(EducationTable.AttendedTo.Name, ReportTools.Shared.ReportEnum.Align.Left, "${AttendedTo}", ReportTools.Shared.ReportEnum.Align.Left, 20);
      wordReport.AddColumn(EducationTable.CreditHoursCompleted.Name, ReportTools.Shared.ReportEnum.Align.Right, "${CreditHoursCompleted}", ReportTools.Shared.ReportEnum.Align.Right, 20);
      wordReport.AddColumn(EducationTable.Graduate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Graduate}", ReportTools.Shared.ReportEnum.Align.Left, 15);
      wordReport.AddColumn(EducationTable.Major.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Major}", ReportTools.Shared.ReportEnum.Align.Left, 30);
      wordReport.AddColumn(EducationTable.Minor.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Minor}", ReportTools.Shared.ReportEnum.Align.Left, 30);

      BaseClasses.Data.WhereClause wc = null;
      
      wc = CreateWhereClause();


      BaseClasses.Data.OrderBy orderBy = CreateOrderBy();

      int recordsPerIteration = 5000;
      int recordsCounter = 0;
      int iteration = 0;
      int totalNumberOfRecords = EducationTable.GetRecordCount(wc);
      wordReport.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
      wordReport.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

      EducationTable.GetColumnList();

      JobApplication.Business.EducationRecord[] records = null;
      do
      {
        records = EducationTable.GetRecords(wc, orderBy, iteration, recordsPerIteration);
        if (records != null && records.Length > 0 && wc.RunQuery)
        {
          foreach (EducationRecord record in records)
          {
           wordReport.AddData("${SchoolName}", record.Format(EducationTable.SchoolName), ReportTools.Shared.ReportEnum.Align.Left, 100);
           wordReport.AddData("${SchoolLocation}", record.Format(EducationTable.SchoolLocation), ReportTools.Shared.ReportEnum.Align.Left, 100);
           wordReport.AddData("${AttendedFrom}", record.Format(EducationTable.AttendedFrom), ReportTools.Shared.ReportEnum.Align.Left, 100);
           wordReport.AddData("${AttendedTo}", record.Format(EducationTable.AttendedTo), ReportTools.Shared.ReportEnum.Align.Left, 100);
           wordReport.AddData("${CreditHoursCompleted}", record.Format(EducationTable.CreditHoursCompleted), ReportTools.Shared.ReportEnum.Align.Right, 100);
           wordReport.AddData("${Graduate}", record.Format(EducationTable.Graduate), ReportTools.Shared.ReportEnum.Align.Left, 100);
           wordReport.AddData("${Major}", record.Format(EducationTable.Major), ReportTools.Shared.ReportEnum.Align.Left, 100);
           wordReport.AddData("${Minor}", record.Format(EducationTable.Minor), ReportTools.Shared.ReportEnum.Align.Left, 100);
            wordReport.WriteRow();
          }
          iteration++;
          recordsCounter += records.Length;
        }
      } while (records != null && records.Length > 0 && recordsCounter < totalNumberOfRecords && wc.RunQuery);

      wordReport.save();
  
      NetUtils.WriteResponseBinaryAttachment(Page.Response, wordReport.Title + ".doc", wordReport.ReportInByteArray, 0, true);

      Page.CommitTransaction(sender);

    } catch (Exception ex) {
    
      Page.RollBackTransaction(sender);

      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
}

#endregion

#region "Helper properties"

/// <summary>
/// Hides Control.Page with the application page type, so that transaction, resource and session
/// helpers can be called without a cast at each use.
/// </summary>
public new JobApplication.UI.BaseApplicationPage Page {
    get {
        return (JobApplication.UI.BaseApplicationPage)base.Page;
    }
}


/// <summary>
/// Each accessor searches the control tree again on every call and casts the result by ID; nothing
/// is cached.
/// </summary>
public LinkButton AttendedFromLabel {
  get {
    
    return (LinkButton)MiscUtils.FindControlRecursively(this, "AttendedFromLabel");
  }
}

public LinkButton AttendedToLabel {
  get {
    
    return (LinkButton)MiscUtils.FindControlRecursively(this, "AttendedToLabel");
  }
}

public LinkButton CreditHoursCompletedLabel {
  get {
    
    return (LinkButton)MiscUtils.FindControlRecursively(this, "CreditHoursCompletedLabel");
  }
}

public ImageButton EducationDeleteButton {
  get {
    
    return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationDeleteButton");
  }
}

public ImageButton EducationExportCSVButton {
  get {
    
    return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationExportCSVButton");
  }
}

public ImageButton EducationExportExcelButton {
  get {
    
    return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationExportExcelButton");
  }
}

public ImageButton EducationImportButton {
  get {
    
    return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationImportButton");
  }
}

/// <summary>
/// The pager is used through IPagination, which supplies the First, Last, Next and Previous
/// buttons, the page size button and the text boxes.
/// </summary>
public IPagination EducationPagination {
  get {
    
    return (IPagination)MiscUtils.FindControlRecursively(this, "EducationPagination");
  }
}

public ImageButton EducationPDFButton {
  get {
    
    return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationPDFButton");
  }
}

public ImageButton EducationRefreshButton {
  get {
    
    return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationRefreshButton");
  }
}

public ImageButton EducationResetButton {
  get {
    
    return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationResetButton");
  }
}

public CheckBox EducationToggleAll {
  get {
    
    return (CheckBox)MiscUtils.FindControlRecursively(this, "EducationToggleAll");
  }
}

public ImageButton EducationWordButton {
  get {
    
    return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationWordButton");
  }
}

public LinkButton GraduateLabel {
  get {
    
    return (LinkButton)MiscUtils.FindControlRecursively(this, "GraduateLabel");
  }
}

public LinkButton MajorLabel {
  get {
    
    return (LinkButton)MiscUtils.FindControlRecursively(this, "MajorLabel");
  }
}

public LinkButton MinorLabel {
  get {
    
    return (LinkButton)MiscUtils.FindControlRecursively(this, "MinorLabel");
  }
}

public LinkButton SchoolLocationLabel1 {
  get {
    
    return (LinkButton)MiscUtils.FindControlRecursively(this, "SchoolLocationLabel1");
  }
}

public LinkButton SchoolNameLabel1 {
  get {
    
    return (LinkButton)MiscUtils.FindControlRecursively(this, "SchoolNameLabel1");
  }
}

#endregion

#region "Helper functions"

/// <summary>
/// Lets the page evaluate the URL with this control as the context, which routes back into
/// EvaluateExpressions below.
/// </summary>
public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
{
    return Page.EvaluateExpressions(url, arg, bEncrypt, this);
}

/// <summary>
/// Substitutes values from the first checked row's record into the URL, but only when
/// AreAnyUrlParametersForMe says the URL has parameters for this control. If no row is checked and
/// the URL contains "{", it throws the NoRecSelected message. If no row is checked and there is no
/// "{", it evaluates with a null record.
/// </summary>
public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
{
    bool needToProcess = AreAnyUrlParametersForMe(url, arg);
    if (needToProcess)
    {
        JobApplication.UI.Controls.ShowApplications.EducationTableControlRow recCtl = GetSelectedRecordControl();
        if (recCtl == null && url.IndexOf("{") >= 0) {
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        }

        JobApplication.Business.EducationRecord rec = null;
        if (recCtl != null)
        {
            rec = recCtl.GetRecord();
        }
        return EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    return url;
}
            
/// <summary>
/// Returns the zero-based position of the first checked row in repeater order, or -1. For example,
/// with rows 1 and 3 checked it returns 1.
/// </summary>
public virtual int GetSelectedRecordIndex() {

    int counter = 0;
    foreach (JobApplication.UI.Controls.ShowApplications.EducationTableControlRow recControl in GetRecordControls())
    {
        if (recControl.EducationRecordRowSelection.Checked)
        {
            return counter;
        }
        counter += 1;
    }
    return -1;

}

/// <summary>
/// Only the first checked row is used, so callers that act on "the selected record" ignore any
/// further checked rows.
/// </summary>
public virtual EducationTableControlRow GetSelectedRecordControl() {

    EducationTableControlRow[] selectedList = GetSelectedRecordControls();
    if (selectedList.Length == 0)
    {
        return null;
    }
    else
    {
        return selectedList[0];
    }

}

/// <summary>
/// Collects the checked rows in repeater order into a typed array; the array is empty when nothing
/// is checked.
/// </summary>
public virtual EducationTableControlRow[] GetSelectedRecordControls() {

    EducationTableControlRow[] recCtlArr = GetRecordControls();
    System.Collections.ArrayList selectedList = new System.Collections.ArrayList(25);
    foreach (JobApplication.UI.Controls.ShowApplications.EducationTableControlRow recControl in recCtlArr)
    {
        if (recControl.EducationRecordRowSelection.Checked)
        {
            selectedList.Add(recControl);
        }
    }
    return (EducationTableControlRow[])(selectedList.ToArray(Type.GetType("JobApplication.UI.Controls.ShowApplications.EducationTableControlRow")));

}

/// <summary>
/// When deferDeletion is true, each checked row is hidden and unchecked, and its id is queued, and
/// SaveData performs the delete later. When it is false, each row is deleted at once and a reload
/// is requested. Both modes throw if no row is checked.
/// </summary>
public virtual void DeleteSelectedRecords(bool deferDeletion) {

    JobApplication.UI.Controls.ShowApplications.EducationTableControlRow[] recList = this.GetSelectedRecordControls();
    if (recList.Length == 0)
    {
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
    }

    foreach (JobApplication.UI.Controls.ShowApplications.EducationTableControlRow recCtl in recList)
    {
        if (deferDeletion)
        {
            // A new row has no stored record to delete, so it is only hidden.
            if (!recCtl.IsNewRecord)
            {
            
                this.AddToDeletedRecordIds(recCtl);
            }
            
            recCtl.Visible = false;
            
            recCtl.EducationRecordRowSelection.Checked = false;
        }
        else
        {
            
            recCtl.Delete();
            this.DataChanged = true;
            this.ResetData = true;
        }
    }

}

/// <summary>
/// DataBind calls these column-label methods after the rows are bound. Their bodies here are empty.
/// </summary>
public virtual void SetAttendedFromLabel() {
}

public virtual void SetAttendedToLabel() {
}

public virtual void SetCreditHoursCompletedLabel() {
}

public virtual void SetGraduateLabel() {
}

public virtual void SetMajorLabel() {
}

public virtual void SetMinorLabel() {
}

public virtual void SetSchoolLocationLabel1() {
}

public virtual void SetSchoolNameLabel1() {
}

#endregion

    
#region "Helper methods"

/// <summary>
/// Data is loaded here instead of in Load, so that changes made by the postback handlers are
/// reflected.
/// </summary>
protected virtual void Control_PreRender(object sender, System.EventArgs e)
{
    // Read data from database. Data is not read in Page_Load event, because
    //    all changes to data that occurs in event handlers (which occurs after Page_Load) 
    //    won't be reflected in page.
    
    try {
      DbUtils.StartTransaction();
      
      // Registers the buttons that write a file into the response on every request, before any
      // data loading.
      this.RegisterPostback();
  
      
      // Skips reloading after an earlier error so that the page keeps what the user entered. It
      // reloads only when something asked for it: a page refresh, DataChanged or ResetData.
      if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
        this.LoadData();
        this.DataBind();
      }
    } catch (Exception ex) {
      // Errors are shown as an alert and not rethrown, so the rest of the page still renders.
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
      
}

/// <summary>
/// Builds the DataSource for DataBind. The steps are: filter; if there is no parent, an empty list;
/// otherwise count, clamp the page, then pick existing rows or a database page; finally prepend new
/// rows. The count has to come before the fetch because PageIndex is clamped against TotalPages.
/// </summary>
public virtual void LoadData()
{
      try {
      
        BaseClasses.Data.WhereClause wc = this.CreateWhereClause();
    
        // No parent application record: an empty list is used without counting, but AddNewRecords
        // still runs, so requested blank rows appear.
        if (wc != null && wc.RunQuery == false)
        {
          // Initialize an empty array of records
          ArrayList alist = new ArrayList(0);
          Type listType = typeof(EducationRecord);
          
          this.DataSource = (EducationRecord[])(alist.ToArray(listType));

          this.AddNewRecords();
          
          return;
        }
  
        OrderBy orderBy = this.CreateOrderBy();
  
        this.GetPageSize();
  
        this.TotalRecords = EducationTable.GetRecordCount(wc);
        // With 23 records at PageSize 10 there are 3 pages. Index 5 becomes 2, DisplayLastPage
        // also gives 2, and 0 records (0 pages) give index 0.
        if (this.TotalPages <= 0 || this.PageIndex < 0)
            this.PageIndex = 0;
        else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
            this.PageIndex = this.TotalPages - 1;
        
        if (this.TotalRecords <= 0) {
          // No records were returned by the query. Create a new DataSource with no rows.
          ArrayList alist = new ArrayList(0);
          Type listType = typeof(EducationRecord);
          
          this.DataSource = (EducationRecord[])(alist.ToArray(listType));
        } else if (this.AddNewRecord > 0) {
          // User added new records, create a new DataSource containing the new rows and the previously saved records
          ArrayList alist = new ArrayList(0);
          
          // Rebuilds the list from the rows already on screen instead of querying, so their
          // unsaved edits survive the add. Their UI data is appended in the same order, and
          // AddNewRecords then prepends the new rows to both lists, keeping them aligned.
          foreach (JobApplication.UI.Controls.ShowApplications.EducationTableControlRow recCtl in this.GetRecordControls())
          {
            if (!recCtl.IsNewRecord)
            {
              recCtl.DataSource = recCtl.GetRecord();
              recCtl.GetUIData();
              alist.Add(recCtl.DataSource);
              this.UIData.Add(recCtl.PreservedUIData());
            }
          }
          
          Type listType = typeof(EducationRecord);
          
          this.DataSource = (EducationRecord[])(alist.ToArray(listType));
        } else {
          // Get the records from the database
          this.DataSource = EducationTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
        }
        
        // Add new rows to the top of the display grid if required
        this.AddNewRecords();
  
        // Uncheck all checkboxes
        this.EducationToggleAll.Checked = false;
  
      } catch (Exception ex) {
        // The rethrown exception carries both messages but wraps ex.InnerException, not ex itself.
        string exceptionMessage = ex.Message;
        if (ex.InnerException != null) {
          exceptionMessage = exceptionMessage + " InnerException: " + ex.InnerException.Message;
        }
        throw new Exception(exceptionMessage, ex.InnerException);
      }
}

/// <summary>
/// Requires LoadData to have set DataSource; a null DataSource skips all row binding. The repeater
/// creates one item per record. Each row then receives the record at the same index, plus its
/// preserved UI data when there is an entry for it.
/// </summary>
public override void DataBind()
{
      
      base.DataBind();
      
      if (this.DataSource == null)
      {
          return;
      }

      this.BindPaginationControls();
      
      // Bind the repeater with the list of records to expand the UI.
      System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("EducationTableControlRepeater"));
      if (rep == null)
        return;
      
      rep.DataSource = this.DataSource;
      rep.DataBind();

      int index = 0;
      foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
      {
        EducationTableControlRow recControl = (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));
        // Relies on rep.Items being in the same order and count as DataSource after rep.DataBind.
        recControl.DataSource = this.DataSource[index];
        
        if (this.UIData.Count > index) {
          recControl.PreviousUIData = this.UIData[index];
        }
        
        recControl.DataBind();
        
        // Rows whose ids are queued for deferred deletion stay hidden after every rebind until
        // SaveData or a refresh clears the list.
        recControl.Visible = !this.InDeletedRecordIds(recControl);
        
        index += 1;
      }

      // Hook up the sorting events.
      SetAttendedFromLabel();
      SetAttendedToLabel();
      SetCreditHoursCompletedLabel();
      SetGraduateLabel();
      SetMajorLabel();
      SetMinorLabel();
      SetSchoolLocationLabel1();
      SetSchoolNameLabel1();

      SetFormulaControls();
}

/// <summary>
/// Example: with PageIndex 0 and TotalPages 1, all four buttons are disabled. With TotalPages 0,
/// Last and Next would compare 0 with -1 and stay enabled, which the explicit checks turn off;
/// CurrentPage then shows "0".
/// </summary>
protected virtual void BindPaginationControls() {

  // Setup the pagination controls.
  
  EducationPagination.FirstPage.Enabled = !(this.PageIndex == 0);
  EducationPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
  if (this.TotalPages == 0) {
      EducationPagination.LastPage.Enabled = false;
  }
  EducationPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
  if (this.TotalPages == 0) {
      EducationPagination.NextPage.Enabled = false;
  }
  EducationPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
  
  if (this.TotalPages > 0) {
    EducationPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
  } else {
    EducationPagination.CurrentPage.Text = "0";
  }
  
  EducationPagination.PageSize.Text = this.PageSize.ToString();
  EducationPagination.TotalItems.Text = this.TotalRecords.ToString();
  EducationPagination.TotalPages.Text = this.TotalPages.ToString();


}

protected virtual void GetPageSize()
{
  if (this.EducationPagination.PageSize.Text.Length > 0) {
  }
}

/// <summary>
/// Covers the CSV, Excel, PDF and Word buttons, whose handlers write a file into the response.
/// </summary>
public virtual void RegisterPostback() {

      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EducationExportCSVButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EducationExportExcelButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EducationPDFButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EducationWordButton"));
}

/// <summary>
/// Rows queued for deletion are deleted; visible rows are saved. A hidden new row is neither,
/// because AddToDeletedRecordIds never queued it. Afterwards every row counts as existing, so
/// AddNewRecords will not collect them again, and the deletion list is cleared.
/// </summary>
public virtual void SaveData()
{
    foreach (JobApplication.UI.Controls.ShowApplications.EducationTableControlRow recCtl in this.GetRecordControls())
    {
      if (this.InDeletedRecordIds(recCtl))
      {
        recCtl.Delete();
      }
      else if (recCtl.Visible)
      {
        recCtl.SaveData();
      }
    }
    
    this.DataChanged = true;
    this.ResetData = true;
    
    foreach (JobApplication.UI.Controls.ShowApplications.EducationTableControlRow recCtl in this.GetRecordControls())
    {
      recCtl.IsNewRecord = false;
    }
    this.DeletedRecordIds = null;
}

/// <summary>
/// Returns the same OrderBy object that the sort handlers change, so their changes apply to the
/// next query and export.
/// </summary>
public virtual OrderBy CreateOrderBy()
{
    return this.CurrentSortOrder;
}

/// <summary>
/// Unless ResetData is set, unsaved new rows still on screen are rebuilt from their text boxes, so
/// a reload does not lose them. Then AddNewRecord blank records are prepended. Example: 10 database
/// rows, one unsaved new row and AddNewRecord 2 give [blank, blank, unsaved, then the 10], with
/// UIData prepended in the same shape.
/// </summary>
protected virtual void AddNewRecords()
{
    ArrayList newRecordList = new ArrayList();
    System.Collections.Generic.List<Hashtable> newRecordDataList = new System.Collections.Generic.List<Hashtable>();
    
    // Loop though all the record controls and if the record control
    //    does not have a unique record id set, then create a record
    //    bean fill the data from the record control and add it to the
    //    list.
    
    // Add any new record to the DataSource.
    
    if (!this.ResetData)
    {
        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("EducationTableControlRepeater"));
        if (rep == null)
          return;
        
        foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
        {
          EducationTableControlRow recControl = (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));
          
          if (recControl.Visible && recControl.IsNewRecord)
          {
            EducationRecord rec = new EducationRecord();
  
            // Empty text boxes are skipped, so Parse never receives an empty string and the field
            // stays unset on the new record.
            if (recControl.AttendedFrom.Text != "") {
              rec.Parse(recControl.AttendedFrom.Text, EducationTable.AttendedFrom);
            }
            if (recControl.AttendedTo.Text != "") {
              rec.Parse(recControl.AttendedTo.Text, EducationTable.AttendedTo);
            }
            if (recControl.CreditHoursCompleted.Text != "") {
              rec.Parse(recControl.CreditHoursCompleted.Text, EducationTable.CreditHoursCompleted);
            }
            if (recControl.Graduate.Text != "") {
              rec.Parse(recControl.Graduate.Text, EducationTable.Graduate);
            }
            if (recControl.Major.Text != "") {
              rec.Parse(recControl.Major.Text, EducationTable.Major);
            }
            if (recControl.Minor.Text != "") {
              rec.Parse(recControl.Minor.Text, EducationTable.Minor);
            }
            if (recControl.SchoolLocation.Text != "") {
              rec.Parse(recControl.SchoolLocation.Text, EducationTable.SchoolLocation);
            }
            if (recControl.SchoolName.Text != "") {
              rec.Parse(recControl.SchoolName.Text, EducationTable.SchoolName);
            }
            newRecordDataList.Add(recControl.PreservedUIData());
            
            newRecordList.Add(rec);
          }
        }
    }
    
    // Add the new records to the DataSource.
    for (int counter = 1; counter <= this.AddNewRecord; counter++)
    {
      // Inserting at position 0 puts the blank rows above the rebuilt unsaved rows, with matching
      // empty UI data for each.
      newRecordList.Insert(0, new EducationRecord());
      newRecordDataList.Insert(0, new Hashtable());
    }
    this.AddNewRecord = 0;
    
    // Add the new records to the Data Source
    if (newRecordList.Count > 0)
    {
      // Copies the current DataSource, which LoadData always sets before calling this method.
      ArrayList finalList = new ArrayList(this.DataSource);
      finalList.InsertRange(0, newRecordList);
      
      Type listType = typeof(EducationRecord);
      
      this.DataSource = (EducationRecord[])(finalList.ToArray(listType));
    }

    if (newRecordDataList.Count > 0)
    {
      this.UIData.InsertRange(0, newRecordDataList);
    }
}

/// <summary>
/// Appends "[id]" separated by commas; for example, ids 7 and 12 give "[7],[12]". The brackets let
/// InDeletedRecordIds look for "[1]" without matching "[12]".
/// </summary>
public void AddToDeletedRecordIds(EducationTableControlRow rec)
{
  if (rec.IsNewRecord)
  {
    return;
  }

  if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
  {
    this.DeletedRecordIds += ",";
  }

  this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
}
    
protected virtual bool InDeletedRecordIds(EducationTableControlRow rec)
{
    if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
    {
      return false;
    }
    
    // A plain substring test on the bracketed id.
    return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
}

public string DeletedRecordIds {
  get {
    return this._DeletedRecordIds;
  }
  set {
    this._DeletedRecordIds = value;
  }
}

/// <summary>
/// Returns null when the repeater is not found; otherwise all rows, hidden ones included, in
/// repeater order.
/// </summary>
public JobApplication.UI.Controls.ShowApplications.EducationTableControlRow[] GetRecordControls()
{
    ArrayList recList = new ArrayList();
    System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("EducationTableControlRepeater"));

    if (rep == null) {
        return null;
    }

    foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
    {
        
        EducationTableControlRow recControl = (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));
        recList.Add(recControl);
    }

    return (EducationTableControlRow[])(recList.ToArray(Type.GetType("JobApplication.UI.Controls.ShowApplications.EducationTableControlRow")));
}

/// <summary>
/// The formula is evaluated with this control as the caller and the given record as data. A null
/// result gives "". A non-null format is applied through BaseFormulaUtils.Format; otherwise
/// ToString is used.
/// </summary>
public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
{
  FormulaEvaluator formulaEval = new FormulaEvaluator();
  formulaEval.DataSource = dataSourceForEvaluate;
  formulaEval.CallingControl = this;
  
  object objResult = formulaEval.Evaluate(formula);
  if (objResult == null)
    return "";
  if (format != null) {
    return BaseFormulaUtils.Format(objResult, format);
  }
  
  return objResult.ToString();
}

public virtual string EvaluateFormula(string formula)
{
  return EvaluateFormula(formula, null, null);
}

public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
{
  return EvaluateFormula(formula, dataSourceForEvaluate, null);
}

public virtual void SetFormulaControls()
{
}

/// <summary>
/// Restores the sort order the same way as the reset button and returns to the first page without
/// requesting a reload.
/// </summary>
public virtual void ResetControl()
{
      this.CurrentSortOrder.Reset();
      
      if (InSession(this, "Order_By")) {
        this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      } else {
        this.CurrentSortOrder = new OrderBy(true, true);
      }

      this.PageIndex = 0;
      
}

/// <summary>
/// Writes the keys that Control_Init reads back and then removes. DeletedRecordIds is saved too,
/// though Control_Init only removes it and does not restore it.
/// </summary>
protected override void SaveControlsToSession()
{
      base.SaveControlsToSession();
      
      // Save table control properties to the session.
      if (this.CurrentSortOrder != null) {
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      }
      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
      this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
      
      this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
}

protected void SaveControlsToSession_Ajax()
{
      // Stores the page path in session; the four-argument CreateWhereClause reads this value
      // back.
      Page.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
}


protected override void ClearControlsFromSession()
{
      base.ClearControlsFromSession();
      
      // Clear table control properties from the session.
      this.RemoveFromSession(this, "Order_By");
      this.RemoveFromSession(this, "Page_Index");
      this.RemoveFromSession(this, "Page_Size");
      
      this.RemoveFromSession(this, "DeletedRecordIds");
}

protected override void LoadViewState(object savedState)
{
      base.LoadViewState(savedState);
      
      // The view state key for the sort differs from the session key "Order_By". A missing or
      // empty value gives a fresh default order.
      string orderByEducationTableControl = (string)this.ViewState["EducationTableControl_OrderBy"];
      if (orderByEducationTableControl != null && orderByEducationTableControl.Length > 0)
      {
        this.CurrentSortOrder = OrderBy.FromXmlString(orderByEducationTableControl);
      } else {
        // Explicitly create the order by class, if it wasn't found in the ViewState.
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      
      // Page index and size are stored as boxed ints by SaveViewState, hence the direct casts.
      if (this.ViewState["Page_Index"] != null)
        this.PageIndex = (int)this.ViewState["Page_Index"];
      
      if (this.ViewState["Page_Size"] != null) 
        this.PageSize = (int)this.ViewState["Page_Size"];

      this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
      
}

protected override object SaveViewState()
{
      // The fields are written before base.SaveViewState runs, so they are included in the saved
      // state.
      if (this.CurrentSortOrder != null) {
        this.ViewState["EducationTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      }
      this.ViewState["Page_Index"] = this.PageIndex;
      this.ViewState["Page_Size"] = this.PageSize;
      
      this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
      return (base.SaveViewState());
}

public virtual WhereClause CreateWhereClause()
{

    // Clears any inner filter left on the shared EducationTable instance before the new clause is
    // built.
    JobApplication.Business.EducationTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    // Create the join filters.
    KeyValue joinKeys = new KeyValue();
    // Without a parent application record, RunQuery is false, and LoadData and the exports return
    // no rows instead of an unfiltered table.
    ApplicationsRecordControl recCtl = this.Page.FindControlRecursively("ApplicationsRecordControl") as ApplicationsRecordControl;
    if (recCtl != null && recCtl.GetRecord() != null)
    {
      wc.iAND(EducationTable.ApplicationID, BaseFilter.ComparisonOperator.EqualsTo, recCtl.GetRecord().ID0.ToString());
      joinKeys.AddElement(EducationTable.ApplicationID.InternalName, recCtl.GetRecord().ID0.ToString());
    }
    else {
      wc.RunQuery = false;
      return wc;
    }

    // Saves the ApplicationID join key as XML in session, where the four-argument overload
    // rebuilds the same filter.
    Page.Session["EducationTableControlWhereClause"] = joinKeys.ToXmlString();

    return (wc);
}

/// <summary>
/// Restores the ApplicationID filter from the session key written by the other overload. The search
/// arguments do not change the clause. When the session value is missing or not a key, the clause
/// has no ApplicationID condition.
/// </summary>
public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
{

    JobApplication.Business.EducationTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    
    string appRelativeVirtualPath = (string)Page.Session["AppRelativeVirtualPath"];
    string joinWC = Page.Session["EducationTableControlWhereClause"] as string;

    if (joinWC != null && KeyValue.IsXmlKey(joinWC))
    {
      KeyValue kv = KeyValue.XmlToKey(joinWC);
      if (kv != null)
      {
        if (kv.ContainsColumn(EducationTable.ApplicationID)) {
            wc.iAND(EducationTable.ApplicationID, BaseFilter.ComparisonOperator.EqualsTo, kv.GetColumnValue(EducationTable.ApplicationID).ToString());
        }
      }
    }

    return (wc);
}

/// <summary>
/// Builds one display string around where prefixText occurs in resultItem, cut to about
/// columnLength characters with "..." marking trimmed ends. It then adds the string, wrapped in
/// quotes, to resultList. It returns true only when a new entry was added.
/// </summary>
public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength,
                string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch,
                string AutoTypeAheadWordSeparators, ArrayList resultList)
{
    // The upper-casing uses the current culture on both strings, so this first index ignores case.
    int indexOfMatch = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
    string matchedResultItem = null;
    bool bFoundWord = false;
    bool bResult = false;

    // check if the result must only match words starting with the search prefixText
    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && indexOfMatch != 0)
    {
        // find the index of the first occurence of the search phrase within each word of the full value
        Regex wordMatchRegEx = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (wordMatchRegEx.IsMatch(resultItem))
        {
            indexOfMatch = wordMatchRegEx.Match(resultItem).Index;
            bFoundWord = true;
        }

        // check if the word match is the first word
        if (resultItem[indexOfMatch].ToString() != " ")
        {
            // find the index of the first occurrence of the search phrase after the end of the first word
            Regex wordMatchRegEx2 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (wordMatchRegEx2.IsMatch(resultItem))
            {
                indexOfMatch = wordMatchRegEx2.Match(resultItem).Index;
                bFoundWord = true;
            }
        }
    }

    // only match results in the displayed column
    if (indexOfMatch == 0 || bFoundWord == true ||
        StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {
            // find the beginning of the first word to be returned
            Regex wordMatchRegEx = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") &&
                wordMatchRegEx.IsMatch(resultItem))
            {
                indexOfMatch = wordMatchRegEx.Match(resultItem).Index;
                bFoundWord = true;
            }

            // copy up to displayColumnLength characters from matching result into display column
            if ((resultItem.Length - indexOfMatch) <= columnLength)
            {
                if (indexOfMatch == 0)      // copy the complete field
                    matchedResultItem =
                        resultItem;
                else
                    matchedResultItem =
                        "..." + resultItem.Substring(indexOfMatch, resultItem.Length - indexOfMatch);
            }
            else if (indexOfMatch == 0)      // copy portion of field
                matchedResultItem =
                    resultItem.Substring(indexOfMatch, columnLength - ("...".Length)) + "...";
            else        // copy portion of field with ellipses on each end
                matchedResultItem =
                    "..." + resultItem.Substring(indexOfMatch, columnLength - ("...".Length * 2)) + "...";
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
            // calculate half of display length to determine character before or after match
            int halfLengthOfDisplayColumn = columnLength / 2;

            if (resultItem.Length <= columnLength)
            {       // copy the complete field
                matchedResultItem = resultItem;
            }
            else if (indexOfMatch + prefixText.Length == columnLength)
            {   // copy first X number of characters
                matchedResultItem =
                    resultItem.Substring(0, columnLength) + "...";
            }
            else if (resultItem.Length - indexOfMatch < halfLengthOfDisplayColumn)
            {       // copy last X number of characters
                matchedResultItem =
                    "..." + resultItem.Substring(resultItem.Length - columnLength);
            }
            else if (indexOfMatch <= halfLengthOfDisplayColumn)
            {       // copy first X number of characters
                matchedResultItem =
                    resultItem.Substring(0, columnLength) + "...";
            }
            else
            {        // copy X number of characters with ellipses on both ends
                matchedResultItem =
                    "..." + resultItem.Substring(indexOfMatch - halfLengthOfDisplayColumn, columnLength) + "...";
            }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {
            // find space after searched for text and get cut-off of substring there
            Regex wordMatchRegEx = new Regex(@"\s", RegexOptions.IgnoreCase);
            // The cut falls at the first whitespace after the match, or at the end of the
            // string. For example, prefix "wes" in "Western State University" cuts at 7 and gives
            // "Western...".
            int matchEnd = resultItem.IndexOf(prefixText, Math.Max(indexOfMatch, 0), StringComparison.CurrentCultureIgnoreCase);
            matchEnd = (matchEnd < 0) ? indexOfMatch + 1 : matchEnd + prefixText.Length;
            if (wordMatchRegEx.IsMatch(resultItem, matchEnd))
            {
                indexOfMatch = wordMatchRegEx.Match(resultItem, matchEnd).Index;
            }
            else  // there is no space after search text, find the end of the string     
            {
                indexOfMatch = resultItem.Length;
            }
            if (indexOfMatch > resultItem.Length)
            {
                indexOfMatch = resultItem.Length;
            }

            // copy up to displayColumnLength characters from matching result into display column
            if (indexOfMatch <= columnLength)
            {
                if (indexOfMatch == resultItem.Length)      // copy the complete field
                    matchedResultItem =
                        resultItem.Substring(0, indexOfMatch);
                else
                    matchedResultItem =
                        resultItem.Substring(0, indexOfMatch) + "...";
            }
            else if (indexOfMatch == resultItem.Length)     // copy portion of field
                matchedResultItem = "..." +
                    resultItem.Substring(indexOfMatch - (columnLength - ("...".Length)), columnLength - ("...".Length));
            else        // copy portion of field with ellipses on each end
                matchedResultItem = "..." +
                    resultItem.Substring(indexOfMatch - (columnLength - ("...".Length * 2)), columnLength - ("...".Length * 2)) + "...";
        }

        /* check for new-line characters in result and replace accordingly */
        int indexOfSearchedForPrefixText =
            matchedResultItem.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);

        // replace any occurance after the matched text
        Regex newLineRegEx = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
        int newLineIndexAfter = -1;
        if (newLineRegEx.IsMatch(matchedResultItem, indexOfSearchedForPrefixText))
        {
            newLineIndexAfter = newLineRegEx.Match(matchedResultItem, indexOfSearchedForPrefixText).Index;
        }

        if (newLineIndexAfter > -1)
        {
            if (matchedResultItem.EndsWith("..."))
            {
                matchedResultItem = matchedResultItem.Substring(0, newLineIndexAfter) + "...";
            }
            else
            {
                matchedResultItem = matchedResultItem.Substring(0, newLineIndexAfter);
            }
        }

        // replace any occurance before the matched text
        Regex newLineRegExReverse = new Regex(@"(\r\n|\n)",
            RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        int newLineIndexBefore = -1;
        if (newLineRegExReverse.IsMatch(matchedResultItem, indexOfSearchedForPrefixText))
        {
            newLineIndexBefore = newLineRegExReverse.Match(matchedResultItem, indexOfSearchedForPrefixText).Index;
        }

        if (newLineIndexBefore > -1)
        {
            if (matchedResultItem.StartsWith("..."))
            {
                matchedResultItem = "..." +
                    matchedResultItem.Substring(newLineIndexBefore + newLineRegExReverse.Match(matchedResultItem, indexOfSearchedForPrefixText).Length);
            }
            else
            {
                matchedResultItem = matchedResultItem.Substring(newLineIndexBefore + newLineRegExReverse.Match(matchedResultItem, indexOfSearchedForPrefixText).Length);
            }
        }

        // add the result to the list
        if (matchedResultItem != null && !resultList.Contains("\"" + matchedResultItem + "\""))
        {
            resultList.Add("\"" + matchedResultItem + "\"");
            bResult = true;
        }
    }
    return bResult;
}

#endregion

    }

}
