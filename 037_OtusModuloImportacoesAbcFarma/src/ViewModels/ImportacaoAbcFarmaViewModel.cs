/*
 * Backs the ABC Farma import form. The constructor loads the federal and state taxation choices
 * from the given data. ProjectedAsViewModel then restores the price type, NCM/NBS record and
 * taxation choices saved in the client configuration. ObterDto writes the current choices back to
 * that configuration and packs them, with logged-company and user data, into the import request.
 * ProjectedAsViewModel must run before ObterDto, because TiposPrecoAbcFarma is only created there
 * and ObterDto reads the selected item of each list.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesAbcFarma;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ImportacoesAbcFarma.Views;
using ServiceNCMNBS = MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.INCMNBSModuleService;

namespace Otus.Modulo.ImportacoesAbcFarma.ViewModels
{
    public class ImportacaoAbcFarmaViewModel : ViewModelValidationBase, IViewModelBase
    {
        #region Campos

        /// <summary>
        /// Gives access to the stored client configuration, which is read when the form is
        /// projected and read, updated and saved again in ObterDto.
        /// </summary>
        private readonly IConfiguracaoClientService _configuracaoClientService;

        #endregion

        #region Construtores

        public ImportacaoAbcFarmaViewModel(ImportacaoAbcFarmaDadosDto dto,
            IConfiguracaoClientService configuracaoClientService)
        {

            _configuracaoClientService = configuracaoClientService;

            TributacaoFederal = new Lista<KeyValuePair<string, string>>();
            TributacaoFederal.Adicionar(dto.TributacoesFederais);

            TributacaoEstadual = new Lista<KeyValuePair<string, string>>();
            TributacaoEstadual.Adicionar(dto.TributacoesEstaduais);

            // Starts from the empty NCM/NBS object so NcmNbs is not null before a record is loaded
            // or picked; ObterDto reads its Codigo, and the setter also fills CodigoDescricaoNcm
            // from it.
            NcmNbs = new NCMNBSDtoNull();

        }

        #endregion

        #region Propriedades

        public SelecaoCommandParameter<NCMNBSDto> NCMCommandParameter
        {
            get
            {
                // A new parameter is built on each read. It opens NCMListaView, assigns the picked
                // record to NcmNbs, and rejects any record whose Ncm is the empty NCM object,
                // showing the centred message.
                return new SelecaoValidacaoCommandParameter<NCMNBSDto>("NCMListaView", ncm => NcmNbs = ncm,
                    new ValidateParameter<NCMNBSDto>(ncmDto => ncmDto.Ncm.IsNot<NCMDtoNull>(), "Selecione um registro tipo 'NCM'! ", HorizontalAlignment.Center));
            }
        }

        public Lista<KeyValuePair<string, TipoPrecoAbcFarma>> TiposPrecoAbcFarma
        {
            get { return GetProperty(() => TiposPrecoAbcFarma); }
            set { SetProperty(() => TiposPrecoAbcFarma, value); }
        }

        public bool AlterarPrecoVenda
        {
            get { return GetProperty(() => AlterarPrecoVenda); }
            set { SetProperty(() => AlterarPrecoVenda, value); }
        }

        /// <summary>
        /// Filled only through the NcmNbs setter from NcmNbs.ToText; validation reports this
        /// message while the text is empty.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o NCM.")]
        public string CodigoDescricaoNcm
        {
            get { return GetProperty(() => CodigoDescricaoNcm); }
            set { SetProperty(() => CodigoDescricaoNcm, value); }
        }

        public NCMNBSDto NcmNbs
        {
            get { return GetProperty(() => NcmNbs); }
            set
            {
                // Keeps the displayed code and description, and with it the Required check above,
                // in step with the chosen record.
                SetProperty(() => NcmNbs, value,
                    () => CodigoDescricaoNcm = NcmNbs.ToText);
            }
        }

        public bool AlterarTributacao
        {
            get { return GetProperty(() => AlterarTributacao); }
            set { SetProperty(() => AlterarTributacao, value); }
        }

        public Lista<KeyValuePair<string, string>> TributacaoFederal { get; set; }

        public Lista<KeyValuePair<string, string>> TributacaoEstadual { get; set; }
        #endregion

        #region Métodos

        public void ProjectedAsViewModel()
        {
            var configuracaoClient = _configuracaoClientService.ObterConfiguracao();

            TiposPrecoAbcFarma = new Lista<KeyValuePair<string, TipoPrecoAbcFarma>>();
            TiposPrecoAbcFarma.Adicionar(HelperEnum.ObterParDeValores<TipoPrecoAbcFarma>());
            // Enum values are compared as integers to select the price type stored in the
            // configuration.
            TiposPrecoAbcFarma.Posicionar(a => (int)a.Value == (int)configuracaoClient.TipoPrecoAbcFarma);
            if (!HelperString.IsNullOrEmpty(configuracaoClient.NcmNbsAbcFarma))
            {
                // Only the digits of the saved code are sent, so a stored "1234.56.78" is queried
                // as "12345678", together with the IBGE code of the logged company's state.
                NcmNbs = DadosSistema
                    .GetService()
                    .Canal<ServiceNCMNBS, NCMNBSDto>(service => service.ObterPorCodigo(HelperString.ApenasNumeros(configuracaoClient.NcmNbsAbcFarma), DadosSistema.UFEmpresaLogada.CodigoIbge));
            }

            if (!HelperString.IsNullOrEmpty(configuracaoClient.TributacaoFederalAbcFarma))
            {
                // Matching is done on Value, the same part ObterDto saves; when nothing is saved,
                // the first entry is selected instead.
                TributacaoFederal.Posicionar(a => a.Value == configuracaoClient.TributacaoFederalAbcFarma);
            }
            else
            {
                TributacaoFederal.PosicionarNoPrimeiro();
            }

            if (!HelperString.IsNullOrEmpty(configuracaoClient.TributacaoEstadualAbcFarma))
            {
                TributacaoEstadual.Posicionar(a => a.Value == configuracaoClient.TributacaoEstadualAbcFarma);
            }
            else
            {
                TributacaoEstadual.PosicionarNoPrimeiro();
            }

            // Both update options start enabled on every projection, whatever was chosen the last
            // time.
            AlterarPrecoVenda = true;
            AlterarTributacao = true;
        }

        public void ProjectedAsListaViewModel()
        {

        }

        public ImportacaoAbcFarmaDto ObterDto()
        {
            var configuracaoClient = _configuracaoClientService.ObterConfiguracao();
            // Saving the selections before the request is built means the next
            // ProjectedAsViewModel restores them.
            configuracaoClient.SetarTipoPrecoAbcFarma(TiposPrecoAbcFarma.ItemSelecionado.Value);
            configuracaoClient.SetarNcmNbsAbcFarma(NcmNbs.Codigo);
            // The configuration keeps each taxation's Value, while the request below receives its
            // Key.
            configuracaoClient.SetarTributacaoFederalAbcFarma(TributacaoFederal.ItemSelecionado.Value);
            configuracaoClient.SetarTributacaoEstadualAbcFarma(TributacaoEstadual.ItemSelecionado.Value);
            _configuracaoClientService.Salvar(configuracaoClient);
            return new ImportacaoAbcFarmaDto
            {
                EmpresaReferencia = DadosSistema.EmpresaLogada.Id.ToStringEmptyWhenNull(),
                CnpjCpf = DadosSistema.EmpresaLogada.CpfCnpj.RemoveCaracteresAlfanumerico().ToStringEmptyWhenNull(),
                Senha = DadosSistema.ConfiguracaoDto.Geral.SenhaAssinanteAbcFarma.Valor.ToStringEmptyWhenNull(),
                TipoPrecoAbcFarma = TiposPrecoAbcFarma.ItemSelecionado.Value,
                TributacaoFederalReferencia = TributacaoFederal.ItemSelecionado.Key,
                TributacaoEstadualReferencia = TributacaoEstadual.ItemSelecionado.Key,
                AlterarPrecoVenda = AlterarPrecoVenda,
                NcmNbs = NcmNbs,
                AlterarTributacao = AlterarTributacao,
                NomeUsuario = DadosSistema.NomeUsuario.ToStringEmptyWhenNull()
            };
        }

        public override void Dispose()
        {
            TributacaoFederal.Dispose();
            base.Dispose();
        }
        #endregion
    }
}
