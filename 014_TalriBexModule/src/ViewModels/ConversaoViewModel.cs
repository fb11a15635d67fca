/*
 * View model for the conversion screen; it adds nothing beyond passing the event aggregator to
 * BaseViewModel.
 */
using TalriBex.Module.ViewModels.Base;
using Prism.Events;

namespace TalriBex.Module.ViewModels
{
    public class ConversaoViewModel : BaseViewModel
    {
        public ConversaoViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
        }
    }
}
