// Stand-in for Prism 6's Prism.Regions.IRegionNavigationJournal, RegionNavigationJournal and the
// journal entry (Prism.Wpf): the navigations of one region, to go back through.
using System;
using System.Collections.Generic;

namespace Prism.Regions
{
    public interface IRegionNavigationJournalEntry
    {
        Uri Uri { get; set; }

        NavigationParameters Parameters { get; set; }
    }

    public class RegionNavigationJournalEntry : IRegionNavigationJournalEntry
    {
        public Uri Uri { get; set; }

        public NavigationParameters Parameters { get; set; }
    }

    public interface IRegionNavigationJournal
    {
        bool CanGoBack { get; }

        IRegionNavigationJournalEntry CurrentEntry { get; }

        INavigateAsync NavigationTarget { get; set; }

        void GoBack();

        void Clear();

        void RecordNavigation(IRegionNavigationJournalEntry entry);
    }

    public class RegionNavigationJournal : IRegionNavigationJournal
    {
        private readonly Stack<IRegionNavigationJournalEntry> _anteriores = new Stack<IRegionNavigationJournalEntry>();

        // True while the journal itself navigates, so that navigation is not recorded again.
        private bool _navegandoPeloJournal;

        public bool CanGoBack => _anteriores.Count > 0;

        public IRegionNavigationJournalEntry CurrentEntry { get; private set; }

        public INavigateAsync NavigationTarget { get; set; }

        /// <summary>Navigates to the previous entry, which becomes the current one if the navigation succeeds.</summary>
        public void GoBack()
        {
            if (!CanGoBack)
            {
                return;
            }
            var anterior = _anteriores.Peek();
            _navegandoPeloJournal = true;
            NavigationTarget.RequestNavigate(anterior.Uri, resultado =>
            {
                _navegandoPeloJournal = false;
                if (resultado.Result == true)
                {
                    _anteriores.Pop();
                    CurrentEntry = anterior;
                }
            }, anterior.Parameters);
        }

        public void Clear()
        {
            CurrentEntry = null;
            _anteriores.Clear();
        }

        public void RecordNavigation(IRegionNavigationJournalEntry entry)
        {
            if (_navegandoPeloJournal)
            {
                return;
            }
            if (CurrentEntry != null)
            {
                _anteriores.Push(CurrentEntry);
            }
            CurrentEntry = entry;
        }
    }
}
