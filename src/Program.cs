using System;
using Allabex.Core.DomainControllers;
using Allabex.Reports.Utils.WinViews;

namespace ReportView
{
    /// <summary>
    /// Windows-программа просмотра и корректировки отчётов.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Точка входа в приложение
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Starts the report view application with TemplateManager as its main form type.
            SmartApplication.Create<ReportViewApplication>().Start<TemplateManager>();
        }
    }
}
