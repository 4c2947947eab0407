/*
 * Shows the details of one bond trade, taken from the first view argument when the view loads. It
 * is exported by name as an IPluginViewModel, and NonShared gives each import its own instance.
 */
using System;
using System.Linq;
using WelbeVel.Model;
using System.ComponentModel.Composition;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
namespace WelbeVel.Plugin.Bond.ViewModels
{
	/// <summary>
	/// 债券成交详情
	/// </summary>
	[Export("ClinchADealInfoViewModel", typeof(IPluginViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class ClinchADealInfoViewModel : ScreenModelBase, IPluginViewModel
	{
		private DetailBondTransactionItemViewModel declarationIofo;
		/// <summary>
		/// 成交详情项
		/// </summary>
		public DetailBondTransactionItemViewModel DeclarationIofo
		{
			get { return declarationIofo; }
			set
			{
				declarationIofo = value;
				NotifyOfPropertyChange(() => DeclarationIofo);
			}
		}

		public ClinchADealInfoViewModel()
		{
		}
		/// <summary>
		/// If there are no arguments, the item is left as it was. If the first argument is of
		/// another type, the as-cast sets it to null.
		/// </summary>
		public void OnViewLoaded()
		{
			if (args != null && args.Count() > 0)
			{
				DeclarationIofo = args[0] as DetailBondTransactionItemViewModel;
			}
		}

		/// <summary>
		/// The interface members forward to the base class members.
		/// </summary>
		object IPluginViewModel.View { get => base.View; set => base.View = value; }

		string IPluginViewModel.VMGroup { get => base.VMGroup; set => base.VMGroup = value; }

		string IPluginViewModel.VMGuid { get => base.VMGuid; set => base.VMGuid = value; }

		object[] IPluginViewModel.args { get => base.args; set => base.args = value; }

		bool IPluginViewModel.IsKeepView { get => base.IsKeepView; set => base.IsKeepView = value; }

		bool IPluginViewModel.IsShowClassicBottomBar { get => base.IsShowClassicBottomBar; set => base.IsShowClassicBottomBar = value; }

		bool IPluginViewModel.IsShowBottomScrollBar { get => base.IsShowBottomScrollBar; set => base.IsShowBottomScrollBar = value; }

		ViewStatusEnum IPluginViewModel.CurViewStatus { get => base.CurViewStatus; set => base.CurViewStatus = value; }

		void IPluginViewModel.KeepViewClose(object obj)
		{
			base.KeepViewClose(obj);
		}
	}
}
