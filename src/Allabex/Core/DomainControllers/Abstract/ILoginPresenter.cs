/*
 * Contract for a disposable presenter that runs login against given connection settings.
 */
using System;
using Allabex.Core.Views.ViewStates;

namespace Allabex.Core.DomainControllers.Abstract
{
	public interface ILoginPresenter : IDisposable
	{
		void Open(SystemSettingsViewState viewState);
	}
}
