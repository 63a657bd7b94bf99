/*
 * Splits one list of IO status providers into two lists of view models. One holds the subscription
 * status providers, the other holds all remaining providers, so each provider lands in exactly one
 * list. Both lists are built on first read and then cached. Providers added to the source list
 * later do not appear.
 */
using System.Collections.Generic;
using System.Linq;
using Welvirel.Eaf.WpfLib.Core.ViewModel;
using Welvirel.Eaf.Core.Model.IoClient;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel.IoClient
{
	public class IoStatusVm : ViewModelBase
	{
		private IList<IoSubscriptionStatusVm> m_ioSubscriptionStatusList;
		private IList<IoGeneralStatusVm> m_ioGeneralStatusProviderList;
        private IList<IoStatusProviderIfc> m_ioStatusProviderList;

        public IoStatusVm(IList<IoStatusProviderIfc> statusProviderList)
		{
            m_ioStatusProviderList = statusProviderList;
		}

		public IList<IoSubscriptionStatusVm> IoSubscriptionStatusList
		{
			get
			{
                // The type test selects only providers implementing
                // IoSubscriptionStatusProviderIfc. The negated test in GeneralStatusProviderList
                // takes exactly the rest.
                if (m_ioSubscriptionStatusList == null)
                    m_ioSubscriptionStatusList = m_ioStatusProviderList.Where(ioSubscriptionStatusItem => ioSubscriptionStatusItem is IoSubscriptionStatusProviderIfc)
					.Select(ioSubscriptionStatusItem =>  new IoSubscriptionStatusVm(ioSubscriptionStatusItem as IoSubscriptionStatusProviderIfc)).ToList();
				return m_ioSubscriptionStatusList;
			}
		}
        public IList<IoGeneralStatusVm> GeneralStatusProviderList
		{
			get
			{
                if (m_ioGeneralStatusProviderList == null)
                    m_ioGeneralStatusProviderList = m_ioStatusProviderList.Where(ioStatusProvider => !(ioStatusProvider is IoSubscriptionStatusProviderIfc))
					.Select(ioStatusProvider => new IoGeneralStatusVm(ioStatusProvider)).ToList();
				return m_ioGeneralStatusProviderList;
			}
		}
	}
}
