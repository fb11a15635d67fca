/*
 * Edits one CTRC movement record by copying a MovimentacaoCtrcDto into bindable properties and
 * back. ProjectedAsViewModel builds the selection lists, picks their current items and fills
 * defaults. AtualizarDto later reads those lists' selected items, so it depends on
 * ProjectedAsViewModel having run first. CFOP, issuer, municipalities and accounting code are
 * chosen through selection parameters: each names a list view and a callback that stores the
 * picked item. The issuer uses three linked properties, Emissor, NomeEmissor and
 * EmissorSelecionado, which keep the typed name and the chosen record in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.PlanoContasContabeis;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    /// <summary>
    /// Besides editing, it supplies the list title, record title and form factory through
    /// IViewModelPrincipal.
    /// </summary>
    public class MovimentacaoCtrcViewModel : ViewModelAtivoBase<MovimentacaoCtrcDto>, IViewModelPrincipal
    {        
        public MovimentacaoCtrcViewModel()
        {
            
        }
        public MovimentacaoCtrcViewModel(MovimentacaoCtrcDto dto) : base(dto)
        {
            
        }

        /// <summary>
        /// Each read builds a new parameter object. Picking a fiscal operation goes through the
        /// OperacaoFiscal setter, so CodigoCfop is refreshed as well.
        /// </summary>
        public SelecaoCommandParameter<OperacaoFiscalDto> CfopCommandParameter =>
            new SelecaoCommandParameter<OperacaoFiscalDto>("OperacaoFiscalListaView",
                operacaoFiscal => { OperacaoFiscal = operacaoFiscal; }, true);

        /// <summary>
        /// Picked people must pass ValidacaoEmissor before the callback assigns Emissor.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> EmissorCommandParameter =>
            new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoa => { Emissor = pessoa; },
                ValidacaoEmissor);

        /// <summary>
        /// The dialog pick and the typed search in PesquisarEmissor share this rule. The predicate
        /// accepts a person when Fornecedor or Transportadora passes IsExactlyObject, and shows the
        /// given message otherwise.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoEmissor => new ValidateParameterPessoa<PessoaDto>(x => x.Fornecedor.IsExactlyObject() || x.Transportadora.IsExactlyObject(), "Selecione uma pessoa do tipo 'Fornecedor' ou 'Transportadora'!", TipoPessoaCadastro.Fornecedor_e_ou_Transportadora, HorizontalAlignment.Center);

        /// <summary>
        /// The range starts at 1, so zero, the default int value, fails validation until a number
        /// is entered.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "O campo 'Número' é inválido.")]
        public int Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public Lista<ModeloDocumentoFiscalDto> Modelos
        {
            get { return GetProperty(() => Modelos); }
            set { SetProperty(() => Modelos, value); }
        }

        [Required(ErrorMessage = "O campo 'Modelo' é obrigatório.")]
        public ModeloDocumentoFiscalDto Modelo
        {
            get { return GetProperty(() => Modelo); }
            set { SetProperty(() => Modelo, value); }
        }

        public string Serie
        {
            get { return GetProperty(() => Serie); }
            set { SetProperty(() => Serie, value); }
        }

        public string Subserie
        {
            get { return GetProperty(() => Subserie); }
            set { SetProperty(() => Subserie, value); }
        }

        public DateTime DataEmissao
        {
            get { return GetProperty(() => DataEmissao); }
            set { SetProperty(() => DataEmissao, value); }
        }

        public DateTime DataUtilizacao
        {
            get { return GetProperty(() => DataUtilizacao); }
            set { SetProperty(() => DataUtilizacao, value); }
        }

        public OperacaoFiscalDto OperacaoFiscal
        {
            get { return GetProperty(() => OperacaoFiscal); }
            set
            {
                // CodigoCfop is computed and has no stored value, so its change must be raised
                // here or bindings and its Required check would keep showing the old code.
                SetProperty(() => OperacaoFiscal, value, () =>
                {
                    RaisePropertyChanged(() => CodigoCfop);
                });
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CFOP' é obrigatório.")]
        public string CodigoCfop
        {
            get
            {
                // Both null and the OperacaoFiscalDtoNull null object give an empty string, which
                // the Required rule with AllowEmptyStrings false reports as a missing CFOP. For
                // example, a Cfop.Codigo of 5353 yields "5353".
                if (OperacaoFiscal.IsNotNull() && OperacaoFiscal.IsNot<OperacaoFiscalDtoNull>())
                {
                    return OperacaoFiscal.Cfop.Codigo.ToString();
                }
                return string.Empty;
            }
        }

        public Lista<CodigoDescricaoDto> ModalidadesFrete
        {
            get { return GetProperty(() => ModalidadesFrete); }
            set { SetProperty(() => ModalidadesFrete, value); }
        }       

        public PessoaDto Emissor
        {
            get { return GetProperty(() => Emissor); }
            // Picking a person copies their name into NomeEmissor. When that name is non-empty,
            // the NomeEmissor callback finds nothing to clear.
            set { SetProperty(() => Emissor, value, () => { NomeEmissor = ObterNomeEmissor(); }); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Emissor' é obrigatório.")]
        public string NomeEmissor
        {
            get { return GetProperty(() => NomeEmissor); }
            // Every change of the text runs RemoverEmissorQuandoNomeApagado, so erasing the box
            // also drops the linked record.
            set { SetProperty(() => NomeEmissor, value, RemoverEmissorQuandoNomeApagado); }
        }

        private string ObterNomeEmissor()
        {
            if (Emissor.IsNotNull() && Emissor.IsNot<PessoaDtoNull>())
            {
                return Emissor.Nome;
            }
            return string.Empty;
        }

        private void RemoverEmissorQuandoNomeApagado()
        {
            // The issuer is replaced only when the text is empty and a real issuer is still set,
            // so an issuer that is already the null object is left alone.
            if (NomeEmissor.IsNullOrEmpty() && Emissor.IsNotNull() && Emissor.IsNot<PessoaDtoNull>())
            {
                // The PessoaDtoNull null object stands for "no issuer" here, matching the
                // IsNot<PessoaDtoNull> checks used elsewhere.
                Emissor = new PessoaDtoNull();
            }
        }

        /// <summary>
        /// Returns text only while a real issuer is linked. With no linked record, this Required
        /// rule fails even if NomeEmissor holds typed text.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o campo 'Emissor' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string EmissorSelecionado
        {
            get
            {
                if (Emissor.IsNotNull() && Emissor.IsNot<PessoaDtoNull>())
                {
                    return NomeEmissor;
                }
                return string.Empty;
            }
        }

        public ICommand PesquisarEmissorCommand => new DelegateCommand<ICommand>(PesquisarEmissor);

        /// <summary>
        /// The typed NomeEmissor is the search text, filtered by the same person type and
        /// validation as the dialog. A found person is assigned to Emissor; otherwise the second
        /// callback forwards a parameter to navegarCommand. The method is async void, so its
        /// completion is not awaited by the command.
        /// </summary>
        private async void PesquisarEmissor(ICommand navegarCommand)
        {
            await
                PesquisaPessoa.ExecutarAsync(NomeEmissor, TipoPessoaCadastro.Fornecedor_e_ou_Transportadora,
                    pessoa => { Emissor = pessoa; },
                    parametro => { navegarCommand.Execute(parametro); }, true, ValidacaoEmissor, null, null, null);
        }

        public string ChaveCte
        {
            get { return GetProperty(() => ChaveCte); }
            set { SetProperty(() => ChaveCte, value); }
        }

        public string ChaveCteReferenciada
        {
            get { return GetProperty(() => ChaveCteReferenciada); }
            set { SetProperty(() => ChaveCteReferenciada, value); }
        }

        public Lista<KeyValuePair<string, SituacaoCtrc>> SituacoesCtrc
        {
            get { return GetProperty(() => SituacoesCtrc); }
            set { SetProperty(() => SituacoesCtrc, value); }
        }

        public Lista<KeyValuePair<string, TipoCte>> TiposCte
        {
            get { return GetProperty(() => TiposCte); }
            set { SetProperty(() => TiposCte, value); }
        }

        public string CodigoContabil
        {
            get { return GetProperty(() => CodigoContabil); }
            set { SetProperty(() => CodigoContabil, value); }
        }

        /// <summary>
        /// Each read builds a new parameter; the chosen municipality goes through the
        /// MunicipioInicio setter so its description refreshes.
        /// </summary>
        public ISelecaoCommandParameter MunicipioInicioCommandParameter =>
            new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView", municipio => { MunicipioInicio = municipio; }, true);

        public MunicipioDto MunicipioInicio
        {
            get { return GetProperty(() => MunicipioInicio); }
            set { SetProperty(() => MunicipioInicio, value, () => { RaisePropertyChanged(() => MunicipioInicioDescricao); }); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Município de origem - início' é obrigatório.")]
        public string MunicipioInicioDescricao => MunicipioInicio?.ToText;        

        /// <summary>
        /// Mirrors the origin parameter but assigns MunicipioFim.
        /// </summary>
        public ISelecaoCommandParameter MunicipioFimCommandParameter =>
            new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView", municipio => { MunicipioFim = municipio; }, true);

        public MunicipioDto MunicipioFim
        {
            get { return GetProperty(() => MunicipioFim); }
            set { SetProperty(() => MunicipioFim, value, () => { RaisePropertyChanged(() => MunicipioFimDescricao); }); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Município de destino - fim' é obrigatório.")]
        public string MunicipioFimDescricao => MunicipioFim?.ToText;

        /// <summary>
        /// Only the chosen account's Codigo is kept; the DTO itself is not stored.
        /// </summary>
        public SelecaoCommandParameter<PlanoContaContabilDto>
            PlanoContaContabilCommandParameter
            =>
                new SelecaoCommandParameter<PlanoContaContabilDto>("PlanoContaContabilListaView",
                    dto => { CodigoContabil = dto.Codigo; }, true);

        public void RemoverPlanoContaContabil()
        {
            // Clears the code to an empty string, which AtualizarDto then writes back.
            CodigoContabil = string.Empty;
        }

        /// <summary>
        /// Reads the DTO directly, not view model state, and no change is raised for it here.
        /// </summary>
        public bool CancelarVisivel => !Dto.Cancelado;
        
        public override void ProjectedAsViewModel()
        {
            // The enum lists are matched by description. Positioning works only if
            // RetornarDescricao returns the same string that ObterParDeValores used as the key.
            SituacoesCtrc = new Lista<KeyValuePair<string, SituacaoCtrc>>();
            SituacoesCtrc.Adicionar(HelperEnum.ObterParDeValores<SituacaoCtrc>());
            SituacoesCtrc.Posicionar(x => x.Key.Equals(Dto.SituacaoCtrc.RetornarDescricao()));
            TiposCte = new Lista<KeyValuePair<string, TipoCte>>();
            TiposCte.Adicionar(HelperEnum.ObterParDeValores<TipoCte>());
            TiposCte.Posicionar(x => x.Key.Equals(Dto.TipoCte.RetornarDescricao()));
            Modelos = new Lista<ModeloDocumentoFiscalDto>();
            Modelos.Adicionar(Dto.OpcoesModelo);
            // A record whose model is the null object defaults to the option with Modelo "57".
            // Otherwise the option with the same Codigo is chosen. Modelo is then taken from
            // whatever item the list selected.
            if (Dto.Modelo.Is<ModeloDocumentoFiscalDtoNull>())
            {
                Modelos.Posicionar(a => a.Modelo == "57");
            }
            else
            {
                Modelos.Posicionar(x => x.Codigo == Dto.Modelo.Codigo);
            }
            Modelo = Modelos.ItemSelecionado;

            ModalidadesFrete = new Lista<CodigoDescricaoDto>();
            ModalidadesFrete.Adicionar(Dto.OpcoesModalidadeFrete);
            // A frete code of zero or less is treated as unset, and the first option is selected
            // instead.
            if (Dto.ModalidadeFrete.Codigo > 0)
            {                
                ModalidadesFrete.Posicionar(x => x.Codigo == Dto.ModalidadeFrete.Codigo);
            }
            else
            {
                ModalidadesFrete.PosicionarNoPrimeiro();
            }

            Ativo = Dto.Ativo;
            Numero = Dto.Numero;
            Serie = Dto.Serie;
            Subserie = Dto.SubSerie;
            // DateTime.MinValue marks an unset date and is replaced by today, for both emission
            // and use dates.
            DataEmissao = Dto.DataEmissao == DateTime.MinValue ? DateTime.Today : Dto.DataEmissao;
            DataUtilizacao = Dto.DataUtilizacao == DateTime.MinValue ? DateTime.Today : Dto.DataUtilizacao;
            OperacaoFiscal = Dto.OperacaoFiscal;
            // Goes through the Emissor setter, so NomeEmissor is filled from the stored issuer.
            Emissor = Dto.Emissor;            
            ChaveCte = Dto.ChaveCte;
            ChaveCteReferenciada = Dto.ChaveCteReferenciada;
            // A missing origin defaults to the logged-in company's municipality, projected to a
            // DTO; the destination has no such default.
            MunicipioInicio = Dto.MunicipioInicio.Is<MunicipioDtoNull>()
                ? MunicipioProjection.ProjectedAsDto(EmpresaLogada.Municipio)
                : Dto.MunicipioInicio;
            MunicipioFim = Dto.MunicipioFim;
            CodigoContabil = Dto.CodigoContabil;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The as cast yields null for any other type, and the method then returns without
            // calling the base update.
            var obj = dto as MovimentacaoCtrcDto;

            if (obj.IsNull())
            {
                return;
            }

            obj.Ativo = Ativo;
            obj.Numero = Numero;
            obj.Serie = Serie;
            obj.SubSerie = Subserie;
            obj.DataEmissao = DataEmissao;
            obj.DataUtilizacao = DataUtilizacao;
            obj.OperacaoFiscal = OperacaoFiscal;
            obj.Emissor = Emissor;            
            obj.ChaveCte = ChaveCte;
            obj.ChaveCteReferenciada = ChaveCteReferenciada;
            obj.Modelo = Modelo;
            // Frete, situation and CTe type come from the lists' current selections. These lists
            // exist only after ProjectedAsViewModel.
            obj.ModalidadeFrete = ModalidadesFrete.ItemSelecionado;
            // Value is the enum half of the description–enum pair.
            obj.SituacaoCtrc = SituacoesCtrc.ItemSelecionado.Value;
            obj.TipoCte = TiposCte.ItemSelecionado.Value;
            obj.MunicipioInicio = MunicipioInicio;
            obj.MunicipioFim = MunicipioFim;
            obj.CodigoContabil = CodigoContabil;

            // The base update runs last, on the same object after the fields above are set.
            base.AtualizarDto(ref obj);
        }

        public string ToTituloLista()
        {
            // Title used for the record list.
            return "Conhecimentos de transporte rodoviário de cargas";
        }

        public IFormulario CriarFormulario()
        {
            // The form receives Dto as it stands. Edits held in this view model reach it only if
            // AtualizarDto was applied to that same object first.
            return new MovimentacaoCtrcFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            // Short title used for the single-record view.
            return "CTRC";
        }
    }
}
