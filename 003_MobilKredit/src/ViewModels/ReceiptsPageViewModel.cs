using System;
using System.Collections.ObjectModel;
using MobilKredit.Models;
using MobilKredit.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace MobilKredit.ViewModels
{
    public partial class ReceiptsPageViewModel
    {
    }
}
