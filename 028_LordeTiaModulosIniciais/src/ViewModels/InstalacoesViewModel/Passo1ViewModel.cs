/*
 * First wizard step, where the user chooses install, update or remove, and Avancar raises
 * EscolheuTarefa for each chosen option. During construction it checks an enablement file in the
 * server directory. A missing file is accepted. An unreadable file, or a company that fails its
 * limit check against the system release, sets MensagemErro and clears Valido.
 */
using System;
using System.IO;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using DevExpress.Mvvm;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using LordeTia.Infraestrutura.Services;
using LordeTia.Modulos.Iniciais.Enum;
using LordeTia.Modulos.Iniciais.Views.InstalacoesView;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    using System.Linq;

    public class Passo1ViewModel : BindableBase, IViewModelBase, IViewModelPrincipal
    {
        private readonly IEventosDeInstalacaoService _eventosDeInstalacaoService;
        private readonly IArquivoService _arquivoService;
        private readonly IRegistroWindowsService _registroWindowsService;
        /// <summary>
        /// This is a public delegate field, not an event, so any holder can replace or invoke it.
        /// It is null when nothing has been assigned, which is why Avancar uses ?.Invoke.
        /// </summary>
        public EventHandler<OpcoesInstalador> EscolheuTarefa;
        public ICor Cor { get; }

        public bool Valido
        {
            get { return GetProperty(() => Valido); }
            set { SetProperty(() => Valido, value); }
        }

        public Passo1ViewModel(ICor cor,
            IEventosDeInstalacaoService eventosDeInstalacaoService,
            IArquivoService arquivoService,
            IRegistroWindowsService registroWindowsService)
        {
            _eventosDeInstalacaoService = eventosDeInstalacaoService;
            _arquivoService = arquivoService;
            _registroWindowsService = registroWindowsService;
            Cor = cor;
            Valido = true;
            // Instalar starts selected. The three flags are separate booleans, so nothing here
            // stops more than one from being true.
            Instalar = true;

            // Runs inside the constructor, so Valido and MensagemErro already hold the check's
            // result when the view first binds.
            ValidarArquivoHabilitacao();
        }

        public IFormulario CriarFormulario()
        {
            return new InicialFormulario(Cor, _eventosDeInstalacaoService, _arquivoService, _registroWindowsService);
        }

        public bool Instalar
        {
            get { return GetProperty(() => Instalar); }
            set { SetProperty(() => Instalar, value); }
        }

        public bool Atualizar
        {
            get { return GetProperty(() => Atualizar); }
            set { SetProperty(() => Atualizar, value); }
        }

        public bool Remover
        {
            get { return GetProperty(() => Remover); }
            set { SetProperty(() => Remover, value); }
        }

        public string DescricaoBotaoAvancar => "Avançar";

        public void Avancar()
        {
            // Each flag is checked on its own. If several are true, EscolheuTarefa fires once per
            // flag, in the order Instalar, Atualizar, Remover. If none is true, nothing fires.
            if (Instalar)
            {
                EscolheuTarefa?.Invoke(this, OpcoesInstalador.Instalar);
            }

            if (Atualizar)
            {
                EscolheuTarefa?.Invoke(this, OpcoesInstalador.Atualizar);
            }

            if (Remover)
            {
                EscolheuTarefa?.Invoke(this, OpcoesInstalador.Remover);
            }
        }

        public string MensagemErro
        {
            get { return GetProperty(() => MensagemErro); }
            set { SetProperty(() => MensagemErro, value); }
        }

        private void ValidarArquivoHabilitacao()
        {
            var caminhoArquivo = Path.Combine(ConstantesDeNomes.DiretorioServidor, "info.dat");
            try
            {
                if (!File.Exists(caminhoArquivo))
                {
                    // A missing enablement file is not an error: Valido stays true and
                    // MensagemErro stays unset.
                    return;
                }
                // The as cast yields null when the XML does not map to DadosArquivoHabilitacao.
                // That null is then thrown into the catch below, so it is handled like a read
                // failure.
                var dadosArquivoHabilitacao = FileIoWrapper.ReadXml(caminhoArquivo, typeof(DadosArquivoHabilitacao)) as DadosArquivoHabilitacao;
                if (dadosArquivoHabilitacao == null)
                    throw new Exception();
                ValidarDataLimite(dadosArquivoHabilitacao);
            }
            catch (Exception)
            {
                // Catches any failure while reading the file or building the company list. It
                // assigns rather than appends, so the message replaces whatever was there.
                MensagemErro = $"Esta release é compatível apenas com seriais habilitados a partir de 01/01/2021. O arquivo {caminhoArquivo} não atende aos requisitos desta instalação.";
                Valido = false;
            }
            
        }

        private void ValidarDataLimite(DadosArquivoHabilitacao dadosArquivoHabilitacao)
        {
            // The head office comes first, then the company of each branch. ToListEmptyWhenNull
            // turns a null projection into an empty list.
            var lista = new System.Collections.Generic.List<InformacaoEmpresa> { dadosArquivoHabilitacao.Matriz };
            lista.AddRange(dadosArquivoHabilitacao.Filiais.Select(filial => filial.Empresa).ToListEmptyWhenNull());
            // Every company is checked even after one fails. Each failure appends its exception
            // text and a newline, so two failing companies give two lines in MensagemErro.
            foreach (var item in lista)
            {
                try
                {
                    // Each company's limit is judged against the release returned by
                    // InformacoesSistema.ObterReleaseSistema.
                    item.ValidarDataLimite(InformacoesSistema.ObterReleaseSistema() );
                }
                catch (Exception e)
                {
                    MensagemErro += $"{e.Message}\n";
                    Valido = false;
                }
            }
        }
    }
}
