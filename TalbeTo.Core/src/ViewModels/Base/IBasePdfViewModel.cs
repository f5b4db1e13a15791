/*
 * An MvvmCross view-model contract exposing three settable strings: a tab title, a PDF API URL and
 * an id.
 */
using System;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.Base
{
    public interface IBasePdfViewModel : IMvxViewModel
    {
        String TabTitle { get; set; }
        string PdfApiUrl { get; set; }
        string RequiredId { get; set; }
    }
}
