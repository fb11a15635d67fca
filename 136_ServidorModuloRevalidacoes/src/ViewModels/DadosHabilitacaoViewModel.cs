/*
 * Builds the display text for one revalidation record. The constructor turns the raw values into
 * labelled strings and stores them in plain auto-properties, so later assignments raise no change
 * notification. It keeps the raw serial, a close callback and a validation service in fields. It
 * also creates two commands that wrap the Revalidar and ObterRevalidacao methods.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Servidor.Infra.Services;

namespace Servidor.Modulo.Revalidacoes.ViewModels
{
    public partial class DadosHabilitacaoViewModel : BindableBase
    {
        private readonly ValidacaoArquivoInfoService _validacaoArquivoInfoService;
        /// <summary>
        /// Callback supplied by the creator of this view model, kept so that closing can be
        /// delegated to it.
        /// </summary>
        private readonly Action _fecharMethod;
        private readonly string _serial;
        private const string UrlBase = "https://revalidacao.example/revalidacao_serial/?chave=";

        public DadosHabilitacaoViewModel(string razaoSocial, string cnpj, string serial, string ie, string sistema,
            string versao, string rm, string licencas, string cnae, DateTime dataRevalidacao, string email,
            DateTime proximaRevalidacao, string telefone, string chaveRevalidacao, string endereco, List<string> ecfs, List<string> sats, bool deveRevalidar
            , ValidacaoArquivoInfoService validacaoArquivoInfoService, Action fecharMethod)
        {
            _validacaoArquivoInfoService = validacaoArquivoInfoService;
            _fecharMethod = fecharMethod;
            RazaoSocial = razaoSocial;
            Cnpj = "C.N.P.J.: " + cnpj;
            // The raw serial is kept separately because the public Serial property holds only the
            // labelled text.
            _serial = serial;
            Serial = "Serial: " + serial;
            Ie = "Inscrição estadual: " + ie;
            // Joins the system name and version with a single space, so "X" and "1.2" give "X
            // 1.2".
            Sistema = sistema + " " + versao;
            Rm = "Registro municipal: " + rm;
            Licencas = "Número de licenças: " + licencas;
            Cnae = "Cnae: " + cnae;
            // "F" is the full date and time pattern and "D" below is the long date pattern. Both
            // follow the current culture.
            DataRevalidacao = "Revalidado em: " + dataRevalidacao.ToString("F");
            Email = "E-mail: " + email;
            ProximaRevalidacao = "Próxima revalidação: " + proximaRevalidacao.ToString("D");
            Telefone = "Telefone: " + telefone;
            ChaveRevalidacao = chaveRevalidacao;
            Endereco = endereco;
            // The command can run only when ContraChaveRevalidacao is non-empty. That property
            // starts as null because the constructor never sets it.
            RevalidarCommand = new DelegateCommand(Revalidar, () => !string.IsNullOrEmpty(ContraChaveRevalidacao));
            ObterRevalidacaoCommand = new DelegateCommand(ObterRevalidacao, DeveRevalidar);
            DeveRevalidar = deveRevalidar;
            Ecfs = ecfs;
            Sats = sats;
        }

        public bool DeveRevalidar { get; set; }
        public string RazaoSocial { get; set; }
        public string Cnpj { get; set; }
        public string Serial { get; set; }
        public string Ie { get; set; }
        public string Sistema { get; set; }
        public string Rm { get; set; }
        public string Licencas { get; set; }
        public string Cnae { get; set; }
        public string DataRevalidacao { get; set; }
        public string Email { get; set; }
        public string ProximaRevalidacao { get; set; }
        public string Telefone { get; set; }
        public string ChaveRevalidacao { get; set; }
        /// <summary>
        /// This is the only text property that the constructor leaves unset.
        /// </summary>
        public string ContraChaveRevalidacao { get; set; }
        public string Endereco { get; set; }
        public List<string> Ecfs { get; set; }
        public List<string> Sats { get; set; }

        public ICommand RevalidarCommand { get; set; }
        public ICommand ObterRevalidacaoCommand { get; set; }
    }
}
