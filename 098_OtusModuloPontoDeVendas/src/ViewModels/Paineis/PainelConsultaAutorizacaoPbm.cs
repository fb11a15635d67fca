/*
 * Builds and runs the screen that queries an authorization for a PBM program. SetarPbm stores the
 * program before Load, and Load picks the fields from it. For Portal Drogaria it builds a chooser
 * between card number and NSU, plus an operator combo filled from a fixed-width text file;
 * otherwise it builds a single authorization number field. Picking an operator adds or removes CEP
 * and CPF fields, whose values RetornarDadosComplementares packs into a coded string. F2Method
 * sends the query to IFarmaciaService on a background task, hands the result to
 * PainelDocumentoFiscal on the main thread and, outside Portal Drogaria, then confirms the
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// Works on the Campos collection from the base panel: Load replaces its contents, and
    /// CanF2Method and F2Method read its first entry as the typed-in code.
    /// </summary>
    public class PainelConsultaAutorizacaoPbm : PainelInteracao<PainelConsultaAutorizacaoPbm>
    {
        private readonly IFarmaciaService _farmaciaService;
        /// <summary>
        /// Set by SetarPbm. While it is null, Load takes the generic branch with the plain label,
        /// and the task in F2Method faults when it reads TipoPbm.
        /// </summary>
        private Pbm _pbmSelecionado;
        /// <summary>
        /// True from the start of F2Method until its continuation runs; CanF2Method returns false
        /// meanwhile, so the query cannot be started twice.
        /// </summary>
        private bool _processando;
        private ItemInteracaoComboBox _comboBoxOperadorasPortalDrogaria;
        private ItemInteracaoTextoLimitado _cep;
        private ItemInteracaoTextoLimitado _cpf;
        private ItemInteracaoTextoFocusable _campoNumeroCartao;
        private ItemInteracaoTextoFocusable _campoNsu;
        public IList<Operadora> Lista{ get; protected set; }= new List<Operadora>(); 

        public PainelConsultaAutorizacaoPbm()
        {
            
        }
        public PainelConsultaAutorizacaoPbm(Seletor<IPainel> seletor, IFarmaciaService farmaciaService):base(seletor)
        {
            _farmaciaService = farmaciaService;
        }
        public override void Load()
        {
            // The null-conditional comparison makes a missing PBM compare unequal to
            // PortalDrogaria, so it takes the else branch.
            if (_pbmSelecionado?.TipoPbm == TipoPbm.PortalDrogaria)
            {
                // Clearing first keeps fields from an earlier Load out of the new layout.
                Campos.Clear();
                _campoNumeroCartao =
                    ItemInteracaoBase<ItemInteracaoTextoFocusable, string>.Criar().ComDescricao("Número do cartão")
                        .Build();
                _campoNsu =
                    ItemInteracaoBase<ItemInteracaoTextoFocusable, string>.Criar().ComDescricao("NSU")
                        .Build();
                // Each choice in the "Tipo informação" combo wraps a one-item list that holds its
                // own text field, so each choice carries exactly one of the two fields.
                var listaEscolhaTipoPesquisa=new Lista<IItemInteracao>();
                listaEscolhaTipoPesquisa.Adicionar(_campoNumeroCartao);
                var escolhaNumeroCartao = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                    .ComDescricao("Número do cartão").ComValor(listaEscolhaTipoPesquisa).Build();

                var listaEscolhaNsu = new Lista<IItemInteracao>();
                listaEscolhaNsu.Adicionar(_campoNsu);
                var escolhaNsu =
                    ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                        .ComDescricao("NSU")
                        .ComValor(listaEscolhaNsu)
                        .Build();

                var listaTipos = new Lista<IItemInteracao>();
                listaTipos.Adicionar(new IItemInteracao[] { escolhaNumeroCartao, escolhaNsu });

                // Switching between card number and NSU empties both fields. F2Method gives a
                // non-blank card number priority, so a stale card number would otherwise override
                // a newly typed NSU.
                listaTipos.AlterouItemSelecionadoEvent += ItemFiltroOnAlterouItemSelecionadoEvent;

                Campos.Add(ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar().ComDescricao("Tipo informação").ComValor(listaTipos).Build());
                // If the operator file is missing or unreadable, the error is shown and the
                // selector is asked to go back. Load still goes on and builds the operator combo
                // from Lista as it stands.
                try
                {
                    LerArquivo();
                }
                catch (Exception exception)
                {
                    exception.ShowLastException("", false, false);
                    Seletor.Voltar();
                }
                var listaOperadoras=new Lista<IItemInteracao>();
                // One operator item per Operadora read from the file, labeled with its name and
                // carrying the record as its value.
                listaOperadoras.Adicionar(Lista.Select(x => ItemInteracaoBase<ItemInteracaoOperadoraPortalDrogaria, Operadora>.Criar().ComDescricao(x.NomeOperadora).ComValor(x)));
                // The CEP and CPF fields exist only after an operator is picked, through this
                // handler.
                listaOperadoras.AlterouItemSelecionadoEvent += ListaOperadorasOnAlterouItemSelecionadoEvent;
                _comboBoxOperadorasPortalDrogaria = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                   .ComDescricao("Operadora")
                   .ComValor(listaOperadoras)
                   .Build();

                Campos.Add(_comboBoxOperadorasPortalDrogaria);

            }
            else
            {
                // For Rd the label asks for the authorization number without its check digit; any
                // other or missing PBM gets the plain label.
                var descricao = _pbmSelecionado?.TipoPbm == TipoPbm.Rd
                    ? "Número da autorização sem o dígito"
                    : "Número da autorização";
                Campos.Clear();
                Campos.Add(
                    ItemInteracaoBase<ItemInteracaoTextoFocusable, string>.Criar()
                        .ComDescricao(descricao)
                        .Build());
            }
        }

        private void ItemFiltroOnAlterouItemSelecionadoEvent(object sender, IItemInteracao itemInteracao)
        {
            // Both fields are created in the Portal Drogaria branch of Load, which is the only
            // place this handler is attached.
            _campoNsu.Valor=string.Empty;
            _campoNumeroCartao.Valor=string.Empty;
        }

        private void ListaOperadorasOnAlterouItemSelecionadoEvent(object sender, IItemInteracao itemInteracao)
        {
            // Null when nothing is selected or the item is of another type; both helpers then
            // remove their field.
            var itemSelecionado = itemInteracao as ItemInteracaoOperadoraPortalDrogaria;
            AdicionarRemoverCep(itemSelecionado);
            AdicionarRemoverCpf(itemSelecionado);
        }

        private void AdicionarRemoverCep(ItemInteracaoOperadoraPortalDrogaria itemSelecionado)
        {
            // Operators whose file line contains "CEP" get an 8-character CEP field appended after
            // the existing fields; otherwise any CEP field from an earlier choice is removed.
            if (itemSelecionado != null && itemSelecionado.Valor.Cep)
            {
                _cep =
                    ItemInteracaoBase<ItemInteracaoTextoLimitado, string>.Criar().ComDescricao("Cep")
                        .ComLimiteCaracteres(8)
                        .Build();
                Campos.Add(_cep);
                return;
            }
            Campos.RemoveIfExists(_cep);
        }

        private void AdicionarRemoverCpf(ItemInteracaoOperadoraPortalDrogaria itemSelecionado)
        {
            // Same pattern as AdicionarRemoverCep, for operators flagged with CPF and with an
            // 11-character limit.
            if (itemSelecionado != null && itemSelecionado.Valor.Cpf)
            {
                _cpf =
                    ItemInteracaoBase<ItemInteracaoTextoLimitado, string>.Criar().ComDescricao("Cpf")
                        .ComLimiteCaracteres(11)
                        .Build();
                Campos.Add(_cpf);
                return;
            }
            Campos.RemoveIfExists(_cpf);
        }

        protected override void F2Method()
        {
            // Set before anything else so CanF2Method disables the command while the loader is
            // shown.
            _processando = true;
            LoaderProcessoService.MostrarLoader("Processando...");
            var cnpj = DadosSistema.EmpresaLogada.CpfCnpj;
            // In the test environment a fixed CNPJ replaces the logged-in company's, both for the
            // query and for EfetivarTransacao.
            if (AmbienteTeste.IsValid)
            {
                cnpj = "99999994001645";
            }
            Task.Run(() =>
            {
                // Runs off the UI thread; any exception from these calls faults the task and is
                // shown by the continuation.
                _farmaciaService.TestarAtividade(_pbmSelecionado.TipoPbm);
                // Digits of the first field when it is the single authorization text field used
                // outside Portal Drogaria. In Portal Drogaria the first field is the type combo,
                // and this value is not sent.
                var codigoBarras = HelperObject.To<ItemInteracaoTextoFocusable>(Campos.FirstOrDefault())?.Valor?.ApenasNumeros();
                // A typed card number wins over the NSU; e.g. card number blank and NSU "123"
                // gives "123".
                var codigo = string.IsNullOrWhiteSpace(_campoNumeroCartao?.Valor)
                    ? _campoNsu?.Valor
                    : _campoNumeroCartao?.Valor;
                // The second argument tells the service whether the code is a card number. The
                // operator description is null when the operator combo was never built.
                var retorno = _farmaciaService.Consultar(_pbmSelecionado?.TipoPbm == TipoPbm.PortalDrogaria
                        ? codigo.RemoverPontoBarraHifen()
                        : codigoBarras, !string.IsNullOrWhiteSpace(_campoNumeroCartao?.Valor.RemoverPontoBarraHifen()),
                    _comboBoxOperadorasPortalDrogaria?.Valor.ItemSelecionado.To<ItemInteracaoOperadoraPortalDrogaria>()
                        ?.Descricao, cnpj, 1, RetornarDadosComplementares(), 0, _pbmSelecionado.TipoPbm);
                // Navigation and fiscal document emission touch the UI, so they run on the main
                // thread: first go back, then pass the query result to PainelDocumentoFiscal.
                ThreadPrincipal.Executar(() =>
                {
                    Seletor.Voltar();
                    Seletor.Get<PainelDocumentoFiscal>().EmitirDocumentoFiscal(retorno);
                });
            }).ContinueWith(task =>
            {
                // Runs whether the task succeeded or faulted, so the command is re-enabled in both
                // cases.
                _processando = false;
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();
                    if (task.IsFaulted)
                    {
                        task.Exception.ShowLastException("", false, false);
                    }
                    // Outside Portal Drogaria, DormirAsync is called with 2000 and a callback that
                    // calls EfetivarTransacao with the PreDocumentoFiscal of
                    // PainelDocumentoFiscal. This happens after a faulted query too.
                    if (_pbmSelecionado?.TipoPbm != TipoPbm.PortalDrogaria)
                    {
                        DormirAsync(2000, x => _farmaciaService.EfetivarTransacao(                             
                            !string.IsNullOrWhiteSpace(_campoNumeroCartao?.Valor.RemoverPontoBarraHifen()),
                            _comboBoxOperadorasPortalDrogaria?.Valor.ItemSelecionado.To<ItemInteracaoOperadoraPortalDrogaria>()
                                ?.Descricao, cnpj, 1,RetornarDadosComplementares(), 0, Seletor.Get<PainelDocumentoFiscal>()
                                .PreDocumentoFiscal,0)); 
                    }
                });
            });

        }

        /// <summary>
        /// Concatenates optional data as a code followed by a value: CEP under "08" and CPF under
        /// "11", each prefix equal to that field's length limit. E.g. a CEP of "12345678" alone
        /// yields "0812345678". Returns an empty string when neither field exists or has a value.
        /// </summary>
        private string RetornarDadosComplementares()
        {
            var codigosOpcionais = string.Empty;
            if (_cep?.Valor != null && !_cep.Valor.IsNullOrEmpty())
            {
                codigosOpcionais += $"08{_cep.Valor}";
            }
            if (_cpf?.Valor != null && !_cpf.Valor.IsNullOrEmpty())
            {
                codigosOpcionais += $"11{_cpf.Valor}";
            }
            return codigosOpcionais;
        }

        protected override bool CanF2Method()
        {
            // Enabled when not processing and some code is typed: the single authorization field,
            // the NSU or the card number.
            return Campos.IsNotNull() && !_processando &&
                (!string.IsNullOrWhiteSpace(Campos.FirstOrDefault().To<ItemInteracaoTextoFocusable>()?.Valor)
                || !string.IsNullOrWhiteSpace(_campoNsu?.Valor)
                || !string.IsNullOrWhiteSpace(_campoNumeroCartao?.Valor));
        }

        private void LerArquivo()
        {
            VerificarExistenciaArquivo();
            // The file sits under the root of the drive holding the system directory, e.g.
            // C:\TRNCENTR\TCTB_OPR.txt when that directory is C:\Windows\System32.
            var sr = new StreamReader(Path.Combine(Path.GetPathRoot(Environment.SystemDirectory),
                @"TRNCENTR\TCTB_OPR.txt"));
            // Lista is emptied before reading, so each successful Load reflects the current file
            // contents.
            Lista?.Clear();
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                // Each line is one fixed-width record: the name comes from offset 0 for 20
                // characters and the code from offset 20 for 8. The CEP and CPF flags are set when
                // "CEP" or "CPF" appears anywhere in the line.
                Lista.Add(FluentFactory<OperadoraFactory>.Init()
                    .SetarNomeOperadora(line.CopiarTexto(0, 20))
                    .SetarCodigoOperadora(line.CopiarTexto(20, 8))
                    .SetarIsCep(line.Contains("CEP"))
                    .SetarIsCpf(line.Contains("CPF"))
                    .Criar());
            }
            sr.Close();
        }

        private void VerificarExistenciaArquivo()
        {
            if (!File.Exists(Path.Combine(Path.GetPathRoot(Environment.SystemDirectory), @"TRNCENTR\TCTB_OPR.txt")))
            {
                // Thrown before the reader is opened, so the catch in Load shows this message.
                throw new Exception("Arquivo TCTB_OPR.txt não localizado.");
            }
        }

        public override string Titulo => "Consulta autorização";
        public override void Dispose()
        {
        }

        public override void UnLoad()
        {
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public void SetarPbm(Pbm pbm)
        {
            _pbmSelecionado = pbm;
        }

    }

    /// <summary>
    /// One operator record read from the file; only Cep has a public setter.
    /// </summary>
    public class Operadora
    {
        public Operadora(string nomeOperadora, string codigoOperadora,bool cep, bool cpf)
        {
            NomeOperadora = nomeOperadora;
            CodigoOperadora = codigoOperadora;
            Cep = cep;
            Cpf = cpf;
        }

        
        public string NomeOperadora { get; protected set; }
        public string CodigoOperadora { get; protected set; }
        public bool Cep { get; set; }
        public bool Cpf { get; protected set; }
    }

    /// <summary>
    /// Fluent builder used by LerArquivo. Each setter returns the same instance, and Criar uses
    /// whatever was set, leaving unset values null or false.
    /// </summary>
    public class OperadoraFactory
    {
        private string _nomeOperadora;
        private string _codigoOperadora;
        private bool _cep;
        private bool _cpf;
        public OperadoraFactory SetarNomeOperadora(string nomeOperadora)
        {
            _nomeOperadora = nomeOperadora;
            return this;
        }

        public OperadoraFactory SetarCodigoOperadora(string codigoOperadora)
        {
            _codigoOperadora = codigoOperadora;
            return this;
        }

        public OperadoraFactory SetarIsCep(bool cep)
        {
            _cep = cep;
            return this;
        }

        public OperadoraFactory SetarIsCpf(bool cpf)
        {
            _cpf = cpf;
            return this;
        }

        public Operadora Criar()
        {
            return new Operadora(_nomeOperadora, _codigoOperadora, _cep, _cpf);
        }
    }
}
