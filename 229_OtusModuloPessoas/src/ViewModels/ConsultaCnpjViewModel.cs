/*
 * Lets a WPF WebBrowser show an HTML fragment set through data binding. The fragment is set with
 * an attached property, wrapped in a UTF-8 HTML page and loaded with NavigateToString. The file
 * also declares a CNPJ lookup tab view model that only passes its caption, hint and parent view
 * model to its base.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Pessoas.ViewModels.InformacoesOticas;
using Prism.AppModel;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public static class WebBrowserUtility
    {
        /// <summary>
        /// Registered with a null default and a change callback, so each new value set through
        /// SetBindableSource or a binding runs BindableSourcePropertyChanged.
        /// </summary>
        public static readonly DependencyProperty BindableSourceProperty =
            DependencyProperty.RegisterAttached("BindableSource", typeof(string),
                typeof(WebBrowserUtility), new UIPropertyMetadata(null, BindableSourcePropertyChanged));

        public static string GetBindableSource(DependencyObject obj)
        {
            return (string)obj.GetValue(BindableSourceProperty);
        }

        public static void SetBindableSource(DependencyObject obj, string value)
        {
            obj.SetValue(BindableSourceProperty, value);
        }

        public static void BindableSourcePropertyChanged(
            DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var webBrowser = o as WebBrowser;
            // The property has no effect when attached to any element other than a WebBrowser.
            if (webBrowser == null) { return; }

            var html = e.NewValue as string;
            // A value that fails IsNotNull leaves the page that is already loaded unchanged.
            if (!html.IsNotNull()) { return; }
                // The meta tag declares UTF-8 so that the fragment's non-ASCII characters are read
                // with that encoding.
                var content = "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/></head><body>" + html + "</body></html>";

            webBrowser.NavigateToString(content);
        }
    }

    public class ConsultaCnpjAbaViewModel : AbaViewModelBase
    {
        /// <summary>
        /// The caption and the hint text are fixed here, and the parent view model is passed
        /// through unchanged.
        /// </summary>
        public ConsultaCnpjAbaViewModel(IViewModelBase viewModel)
            : base("CONSULTA CNPJ", "Informar cnpj para consultar", viewModel)
        {

        }
    }
}
