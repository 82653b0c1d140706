using System;
using System.Diagnostics;
using System.IO;
using ReportTools.ReportCreator;
using ReportTools.Shared;
using Xunit;

namespace JobApplication.Tests
{
    /// <summary>The ReportTools stand-in, called as the table controls call it for their PDF and Word exports.</summary>
    public class ReportTests
    {
        [Fact]
        public void PdfReportShowsTitleAndRowsInPdftotext()
        {
            PDFReport pdf = new PDFReport();
            pdf.Title = "Departments";
            pdf.Page = "Page";
            pdf.AddColumn("Name", ReportEnum.Align.Left, "${Name}", ReportEnum.Align.Left, 30);
            pdf.AddColumn("Code", ReportEnum.Align.Right, "${Code}", ReportEnum.Align.Right, 15);
            pdf.AddData("${Name}", "Sales (North)", ReportEnum.Align.Left, 100);
            pdf.AddData("${Code}", "S-101", ReportEnum.Align.Right);
            pdf.WriteRow();
            pdf.AddData("${Name}", "Research", ReportEnum.Align.Left, 100);
            pdf.AddData("${Code}", "R-202", ReportEnum.Align.Right);
            pdf.WriteRow();
            pdf.Close();

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            File.WriteAllBytes(file, pdf.ReportInByteArray);
            string text;
            try
            {
                ProcessStartInfo start = new ProcessStartInfo("pdftotext", "\"" + file + "\" -");
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                using (Process process = Process.Start(start))
                {
                    text = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    Assert.Equal(0, process.ExitCode);
                }
            }
            finally
            {
                File.Delete(file);
            }
            Assert.Contains("Departments", text);
            Assert.Contains("Sales (North)", text);
            Assert.Contains("S-101", text);
            Assert.Contains("Research", text);
            Assert.Contains("R-202", text);
        }
    }
}
