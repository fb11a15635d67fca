/*
 * Edits the IMendes tax-consultation settings of a legal-entity emitter, binding choice lists and
 * selection lists to the IMendes part of the EmitenteDto. The constructor fills the enum-backed
 * lists and the UF picker, positioning most of them on the stored values. ProjectedAsViewModel
 * copies the free fields and the chosen UFs and tax characteristics into properties. AtualizarDto
 * later builds a fresh IMendesDto from the current selections and stores it on the person DTO. The
 * code-band list depends on the shared TipoJuridicaViewModel's emitter: a change to its Simples
 * Nacional flag rebuilds that list, and Dispose removes the subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum.IMendes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCnpj;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.Validators.Pessoas;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.ViewModel.Services;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.IMendes
{
    /// <summary>
    /// View model for the IMendes section; Dto is the emitter being edited, and every choice is
    /// kept in a Lista whose ItemSelecionado is what AtualizarDto reads back.
    /// </summary>
    public class IMendesViewModel : ViewModelDtoBase<EmitenteDto>
    {
        /// <summary>
        /// Created once in the constructor from the system proxy and reused by every ConsultarCnpj
        /// call.
        /// </summary>
        private readonly IConsultaCnpjService _consultaCnpjService;
        /// <summary>
        /// Callback supplied by the owner and invoked by AssinarServico.
        /// </summary>
        private readonly Action _assinarServicoIMendes;

        /// <summary>
        /// Shared with the legal-entity section; the IsSimplesNacional flag on its Emitente decides
        /// which code bands CarregarCodigoFaixa offers.
        /// </summary>
        public TipoJuridicaViewModel TipoJuridicaViewModel { get; }

        public IMendesViewModel(EmitenteDto dto, Action assinarServicoIMendes, TipoJuridicaViewModel tipoJuridicaViewModel) : base(dto)
        {
            TipoJuridicaViewModel = tipoJuridicaViewModel;

            // Subscribed so that later Simples Nacional changes rebuild the band list; Dispose
            // removes the handler, without which the emitter would keep this view model reachable
            // and keep calling it.
            TipoJuridicaViewModel.Emitente.PropertyChanged += EmitenteOnPropertyChanged;
            
            _assinarServicoIMendes = assinarServicoIMendes;
            _consultaCnpjService = ConsultaCnpjServiceFactory.Create(DadosSistema.ObterProxy());

            // The Pode* predicates read Ufs, UfsSelecionadas and the characteristic lists, which
            // CarregarPropriedades and ProjectedAsViewModel fill.
            AssinarServicoCommand = new DelegateCommand(AssinarServico, PodeAssinarServico);
            ProcessarSelecaoCodigoBarrasArtificialCommand = new DelegateCommand(ProcessarSelecaoCodigoBarrasArtificial);
            AdicionarUfCommand = new DelegateCommand(AdicionarUf, PodeAdicionarUf);
            MostrarAvisoSubstitutoDoIcmsCommand = new DelegateCommand(MostrarAvisoSubstitutoDoIcms);
            MostrarAvisoFinalidadeCommand = new DelegateCommand(MostrarAvisoFinalidade);
            MostrarAvisoCaracteristicasTributariasCommand = new DelegateCommand(MostrarAvisoCaracteristicasTributarias);
            MostrarAvisoSanearProdutosSemCodigoBarrasCommand = new DelegateCommand(MostrarAvisoSanearProdutosSemCodigoBarras);
            AdicionarCaracteristicaTributariaCommand = new DelegateCommand(AdicionarCaracteristicaTributaria, PodeAdicionarCaracteristicaTributaria);

            // Builds the choice lists from Dto.IMendes; it must run after TipoJuridicaViewModel is
            // assigned, because CarregarCodigoFaixa reads its emitter.
            CarregarPropriedades();
        }

        /// <summary>
        /// This and the next three Mostrar* methods only show fixed explanatory text, left-aligned,
        /// through DialogoFactory; they change no state.
        /// </summary>
        private void MostrarAvisoSubstitutoDoIcms()
        {
            DialogoFactory.MostrarDialogoConfirma("Como devo manter a configuração do 'Substituto do ICMS'?\n" +
                                                  "• Por padrão, deve-se manter como 'Não', sendo alterado apenas em situações específicas.\n" +
                                                  "Por exemplo:\n" +
                                                  " – em compra na qual a empresa precise fazer o recolhimento do ICMS ST\n" +
                                                  " – em venda na qual o cliente precise realizar o recolhimento desse tributo",
                                                  false, System.Windows.HorizontalAlignment.Left);
        }

        private void MostrarAvisoFinalidade()
        {
            DialogoFactory.MostrarDialogoConfirma("A escolha correta da finalidade é fundamental para que o sistema retorne a tributação certa.\n" +
                                                  "Se o comprador for 'Pessoa física não contribuinte do ICMS', a finalidade sempre deve ser 'Uso e consumo ou ativo imobilizado'.\n" +
                                                  "Porque uma pessoa física compra apenas para uso próprio – ela não revende, não usa como insumo e não gera bonificação.\n" +
                                                  "Por isso, as outras finalidades não fazem sentido.",
                                                  false, System.Windows.HorizontalAlignment.Left);
        }

        private void MostrarAvisoCaracteristicasTributarias()
        {
            DialogoFactory.MostrarDialogoConfirma("O cliente até pode enviar várias 'Características tributárias de comercialização' na mesma consulta, " +
                                                  "desde que a 'Finalidade' seja a mesma, pois a API não permite uma finalidade para cada característica.\n" +
                                                  "Exemplo:\n" +
                                                  "A utilização das características 'Pessoa física não contribuinte do ICMS' e 'Varejista'. " +
                                                  "A finalidade 'Uso e consumo ou ativo imobilizado' é correta apenas para a opção 'Pessoa física não contribuinte do ICMS', " +
                                                  "enquanto a finalidade 'Revenda' é correta apenas para a opção 'Varejista'.",
                                                  false, System.Windows.HorizontalAlignment.Left);
        }

        private void MostrarAvisoSanearProdutosSemCodigoBarras()
        {
            DialogoFactory.MostrarDialogoConfirma(
                "Quando o produto não possuir código de barras, o sistema o enviará para análise. " +
                "Caso o produto já tenha sido saneado pelo Imendes, a atualização será realizada utilizando o código interno. " +
                "Nesses cenários, ressaltamos que a API da Imendes fará a análise com base exclusivamente na descrição do produto.\n" +
                "Importante:\n" +
                "O código interno permanece sempre vinculado à primeira descrição consultada juntamente com o CNPJ.\n" +
                "Portanto:\n" +
                "Se a descrição for alterada posteriormente, o retorno continuará sendo referente à primeira descrição registrada.\n" +
                "Se o mesmo código interno já tiver sido consultado anteriormente para outro produto, o resultado retornado também será o da primeira consulta.\n" +
                "Se sua empresa já utilizou outro sistema para sanear produtos com essa mesma opção, tenha cuidado: os produtos podem estar vinculados ao código interno originado no sistema anterior.",
                false, System.Windows.HorizontalAlignment.Left);
        }

        /// <summary>
        /// Reacts only to IsSimplesNacional; changes to any other emitter property are ignored, so
        /// the band list and its selection are not rebuilt needlessly.
        /// </summary>
        private void EmitenteOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (!propertyChangedEventArgs.PropertyName.Equals(nameof(TipoJuridicaViewModel.Emitente.IsSimplesNacional)))
            {
                return;
            }
            
            CarregarCodigoFaixa();
        }
        
        /// <summary>
        /// Replaces CodigoFaixa with a new Lista so the binding picks up the new items. Simples
        /// Nacional emitters get the third to eighth pairs in the order ObterParDeValores returns,
        /// and other emitters get the first two. The stored band is then reselected; when it is not
        /// in the offered slice, a null Key marks the missing match and the last pair is chosen
        /// instead. Example: a non-Simples emitter whose stored band is the fifth pair ends up on
        /// the second pair.
        /// </summary>
        private void CarregarCodigoFaixa()
        {
            var parValores = HelperEnum.ObterParDeValores<CodigoFaixa>();
            CodigoFaixa = new Lista<KeyValuePair<string, CodigoFaixa>>();
            CodigoFaixa.Adicionar(TipoJuridicaViewModel.Emitente.IsSimplesNacional ? parValores.Skip(2).Take(6) : parValores.Take(2));
            CodigoFaixa.Posicionar(x => (int)x.Value == (int)Dto.IMendes.CodigoFaixa);
            
            if (HelperObject.IsNull(CodigoFaixa.ItemSelecionado.Key))
            {
                CodigoFaixa.PosicionarNoUltimo();
            }
        }

        /// <summary>
        /// Asks the IMendes module service to choose artificial barcodes automatically and reports
        /// how many products changed; the request is not awaited, and its result is handled in a
        /// continuation.
        /// </summary>
        private void ProcessarSelecaoCodigoBarrasArtificial()
        {
            DadosSistema.GetService().Canal<IIMendesModuleService, Task<int>>(x => x.SelecionarCodigoBarrasArtificialAutomaticamente()).ContinueWith(task =>
            {
                // The continuation moves back to the main thread before it touches the loader or
                // opens dialogs.
                ThreadPrincipal.Executar(() =>
                {
                    // The loader is hidden first so it disappears on both the error path and the
                    // success path.
                    LoaderProcessoService.EsconderLoader();
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    // Example: a result of 3 shows '3 produtos foram atualizados'; 0 or a negative
                    // count shows that nothing was updated.
                    DialogoFactory.MostrarDialogoConfirma(task.Result > 0
                        ? $"{task.Result} produtos foram atualizados"
                        : "Nenhum produto foi atualizado");
                });
            });
        }

        /// <summary>
        /// Allows adding a UF only when one is chosen, it is not already in UfsSelecionadas
        /// (compared by Sigla), and it is not the state of the logged-in company. Example: with the
        /// company in SP, choosing SP keeps the command disabled.
        /// </summary>
        private Boolean PodeAdicionarUf()
        {
            return (Ufs.PossuiItemSelecionado && !UfsSelecionadas.Existe(x => x.UF.Sigla.Equals(Ufs.ItemSelecionado.Sigla)) &&
                   Ufs?.ItemSelecionado?.Sigla != DadosSistema.EmpresaLogada?.Municipio?.Uf?.Sigla);
        }

        private void AdicionarUf()
        {
            // Each entry receives Remover, so its own remove action can take it back out of the
            // list.
            UfsSelecionadas.Adicionar(new UFSelecionadaViewModel(Ufs.ItemSelecionado, Remover));
            // Clearing the choice disables the command until another UF is picked.
            Ufs.ItemSelecionado = null;
        }

        /// <summary>
        /// Receives the entry as Object; a value that is not a UFSelecionadaViewModel becomes null
        /// through the as cast.
        /// </summary>
        private void Remover(Object uFSelecionadaViewModel)
        {
            UfsSelecionadas.Remover(uFSelecionadaViewModel as UFSelecionadaViewModel);
        }

        /// <summary>
        /// Duplicates are detected by comparing the stored Codigo with the enum's integer value.
        /// The selection is not cleared after adding, so this check is what disables the command
        /// for the same item.
        /// </summary>
        private Boolean PodeAdicionarCaracteristicaTributaria()
        {
            return (CaracteristicasTributaria?.PossuiItemSelecionado ?? false) && 
                   !CaracteristicasTributariasSelecionadas.Existe(x => x.CaracteristicaTributaria.Codigo.Equals((Int32)CaracteristicasTributaria.ItemSelecionado.Value));
        }

        private void AdicionarCaracteristicaTributaria()
        {
            // The entry keeps the enum as an integer code plus its description; AtualizarDto
            // converts it back from the description, so both must describe the same enum member.
            CaracteristicasTributariasSelecionadas.Adicionar(new CaracteristicaTributariaSelecionadaViewModel(new CodigoDescricaoDto() { Codigo = (Int32)CaracteristicasTributaria.ItemSelecionado.Value, Descricao = HelperEnum.RetornarDescricao(CaracteristicasTributaria.ItemSelecionado.Value)}, RemoverCaracteristicaTributaria));
        }

        private void RemoverCaracteristicaTributaria(Object caracteristicaTributariaSelecionadaViewModel)
        {
            CaracteristicasTributariasSelecionadas.Remover(caracteristicaTributariaSelecionadaViewModel as CaracteristicaTributariaSelecionadaViewModel);
        }

        /// <summary>
        /// Each enum-backed list is filled with description/value pairs and positioned on the value
        /// stored in Dto.IMendes, with the comparison done on integers.
        /// </summary>
        private void CarregarPropriedades()
        {
            TipoAtividade = new Lista<KeyValuePair<String, TipoDeAtividade>>();
            TipoAtividade.Adicionar(HelperEnum.ObterParDeValores<TipoDeAtividade>());
            TipoAtividade.Posicionar(x => (Int32) x.Value == (Int32) Dto.IMendes.TipoAtividade);
            
            RegimeEspecial = new Lista<KeyValuePair<String, RegimeEspecial>>();
            RegimeEspecial.Adicionar(HelperEnum.ObterParDeValores<RegimeEspecial>());
            RegimeEspecial.Posicionar(x => (Int32) x.Value == (Int32) Dto.IMendes.RegimeEspecial);

            Perfil = new Lista<KeyValuePair<String, Perfil>>();
            Perfil.Adicionar(HelperEnum.ObterParDeValores<Perfil>());
            Perfil.Posicionar(x => (Int32) x.Value == (Int32) Dto.IMendes.Perfil);
             
            CaracteristicasTributaria = new Lista<KeyValuePair<String, CnaeCaracTrib>>();
            CaracteristicasTributaria.Adicionar(HelperEnum.ObterParDeValores<CnaeCaracTrib>());
            // Characteristics can have several values: this list is only a picker that starts at
            // its first pair, and the stored ones live in CaracteristicasTributariasSelecionadas.
            CaracteristicasTributaria.PosicionarNoPrimeiro();

            SubstitutoDoIcms = new Lista<KeyValuePair<String, SubstitutoDoIcms>>();
            SubstitutoDoIcms.Adicionar(HelperEnum.ObterParDeValores<SubstitutoDoIcms>());
            // When IMendes is exactly the IMendesDtoNull type, no settings exist yet, so the last
            // pair is preselected instead of a stored value.
            if (HelperObject.IsExactlyObject<IMendesDtoNull>(Dto.IMendes))
            {
                SubstitutoDoIcms.PosicionarNoUltimo();
            }
            else
            {
                SubstitutoDoIcms.Posicionar(x => (Int32) x.Value == (Int32) Dto.IMendes.SubstitutoDoIcms);
            }

            FinalidadeMercadoria = new Lista<KeyValuePair<String, FinalidadeMercadoria>>();
            FinalidadeMercadoria.Adicionar(HelperEnum.ObterParDeValores<FinalidadeMercadoria>());
            FinalidadeMercadoria.Posicionar(x => (Int32) x.Value == (Int32) Dto.IMendes.FinalidadeMercadoria);

            // Also called here so the band list exists before any Simples Nacional change arrives.
            CarregarCodigoFaixa();
            AdicionarUfs();
        }
        
        /// <summary>
        /// Loads the UF value objects whose CodigoIbge is below 99, projects them to UFDto and
        /// replaces Ufs. Nothing is preselected, so AdicionarUf stays disabled until the user picks
        /// a state. Calling it again leaves UfsSelecionadas untouched.
        /// </summary>
        public void AdicionarUfs()
        {
            var ufDtos= new List<UFDto>(UFProjection.ProjectedAsCollectionDto(ValueObjectService<UF, UFValueObjectRepository>.ObterTodos().Where(x => x.CodigoIbge < 99)).ToListEmptyWhenNull());

            Ufs = new Lista<UFDto>();
            Ufs.Limpar();
            Ufs.AdicionarSemPosicionar(ufDtos);
        }

        private void AssinarServico()
        {
            _assinarServicoIMendes.Invoke();
        }

        private Boolean PodeAssinarServico()
        {
            return false;
        }

        /// <summary>
        /// Last CNPJ lookup result; ConsultarCnpj sets it to null first, so a failed lookup never
        /// leaves an earlier company's data here.
        /// </summary>
        public ConsultaCnpjInfo Consulta
        {
            get { return GetProperty(() => Consulta); }
            set { SetProperty(() => Consulta, value); }
        }
        
        public Lista<KeyValuePair<String, TipoDeAtividade>> TipoAtividade
        {
            get { return GetProperty(() => TipoAtividade); }
            set { SetProperty(() => TipoAtividade, value); }
        }
        
        public Lista<KeyValuePair<String, RegimeEspecial>> RegimeEspecial
        {
            get { return GetProperty(() => RegimeEspecial); }
            set { SetProperty(() => RegimeEspecial, value); }
        }

        /// <summary>
        /// Replaced as a whole by CarregarCodigoFaixa whenever the Simples Nacional flag changes.
        /// </summary>
        public Lista<KeyValuePair<String, CodigoFaixa>> CodigoFaixa
        {
            get { return GetProperty(() => CodigoFaixa); }
            set { SetProperty(() => CodigoFaixa, value); }
        }

        public Lista<KeyValuePair<String, Perfil>> Perfil
        {
            get { return GetProperty(() => Perfil); }
            set { SetProperty(() => Perfil, value); }
        }

        public Lista<KeyValuePair<String, SubstitutoDoIcms>> SubstitutoDoIcms
        {
            get { return GetProperty(() => SubstitutoDoIcms); }
            set { SetProperty(() => SubstitutoDoIcms, value); }
        }

        public Lista<KeyValuePair<String, FinalidadeMercadoria>> FinalidadeMercadoria
        {
            get { return GetProperty(() => FinalidadeMercadoria); }
            set { SetProperty(() => FinalidadeMercadoria, value); }
        }

        public Boolean ProduzidaZonaFrancaManaus
        {
            get { return GetProperty(() => ProduzidaZonaFrancaManaus); }
            set { SetProperty(() => ProduzidaZonaFrancaManaus, value); }
        }

        public String Cnae
        {
            get { return GetProperty(() => Cnae); }
            set { SetProperty(() => Cnae, value); }
        }

        /// <summary>
        /// SetProperty runs ConsultarCnpj when the value changes, so assigning a new CNPJ,
        /// including from ProjectedAsViewModel, can start a lookup.
        /// </summary>
        public String CnpjRevenda
        {
            get { return GetProperty(() => CnpjRevenda); }
            set { SetProperty(() => CnpjRevenda, value, ConsultarCnpj); }
        }

        public Boolean AssumirTributacaoParaTodosOsTiposDePessoa
        {
            get { return GetProperty(() => AssumirTributacaoParaTodosOsTiposDePessoa); }
            set { SetProperty(() => AssumirTributacaoParaTodosOsTiposDePessoa, value); }
        }

        /// <summary>
        /// Candidate states for the picker; AdicionarUf copies the chosen one into UfsSelecionadas
        /// as a view model.
        /// </summary>
        public Lista<UFDto> Ufs
        {
            get { return GetProperty(() => Ufs); }
            set { SetProperty(() => Ufs, value); }
        }

        public Lista<UFSelecionadaViewModel> UfsSelecionadas
        {
            get { return GetProperty(() => UfsSelecionadas); }
            set { SetProperty(() => UfsSelecionadas, value); }
        }

        public Lista<KeyValuePair<String, CnaeCaracTrib>> CaracteristicasTributaria
        {
            get { return GetProperty(() => CaracteristicasTributaria); }
            set { SetProperty(() => CaracteristicasTributaria, value); }
        }

        public Lista<CaracteristicaTributariaSelecionadaViewModel> CaracteristicasTributariasSelecionadas
        {
            get { return GetProperty(() => CaracteristicasTributariasSelecionadas); }
            set { SetProperty(() => CaracteristicasTributariasSelecionadas, value); }
        }

        /// <summary>
        /// Runs only when a CNPJ is present and the reseller name is still empty, so a name that
        /// was already loaded or typed is not overwritten. Only the first phone and the first
        /// e-mail of the result are taken. Any exception ends the lookup without a message, and
        /// fields assigned before it keep their values.
        /// </summary>
        private void ConsultarCnpj()
        {
            try
            {
                if (String.IsNullOrEmpty(CnpjRevenda) || !String.IsNullOrEmpty(RazaoSocialRevenda))
                {
                    return;
                }

                Consulta = null;
                Consulta = _consultaCnpjService.Consultar(CnpjRevenda);
                RazaoSocialRevenda = Consulta.RazaoSocial;
                TelefoneRevenda = Consulta.Telefones.FirstOrDefault();
                EmailRevenda = Consulta.Emails.FirstOrDefault();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A non-empty value here blocks further CNPJ lookups; clear it to let a new CNPJ fill the
        /// reseller data again.
        /// </summary>
        public String RazaoSocialRevenda
        {
            get { return GetProperty(() => RazaoSocialRevenda); }
            set { SetProperty(() => RazaoSocialRevenda, value); }
        }

        public String TelefoneRevenda
        {
            get { return GetProperty(() => TelefoneRevenda); }
            set { SetProperty(() => TelefoneRevenda, value); }
        }

        public String EmailRevenda
        {
            get { return GetProperty(() => EmailRevenda); }
            set { SetProperty(() => EmailRevenda, value); }
        }

        public Decimal ValorImplantacao
        {
            get { return GetProperty(() => ValorImplantacao); }
            set { SetProperty(() => ValorImplantacao, value); }
        }

        public Decimal ValorMensalidade
        {
            get { return GetProperty(() => ValorMensalidade); }
            set { SetProperty(() => ValorMensalidade, value); }
        }

        public Boolean SanearProdutosSemCodigoBarras
        {
            get { return GetProperty(() => SanearProdutosSemCodigoBarras); }
            set { SetProperty(() => SanearProdutosSemCodigoBarras, value); }
        }

        /// <summary>
        /// Copies the stored settings into the properties. The selected UFs and characteristics are
        /// wrapped in new view models wired to the matching remove methods.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            CnpjRevenda = Dto.IMendes.CnpjRevenda;
            RazaoSocialRevenda = Dto.IMendes.RazaoSocialRevenda;
            TelefoneRevenda = Dto.IMendes.TelefoneRevenda;
            EmailRevenda = Dto.IMendes.EmailRevenda;
            ValorImplantacao = Dto.IMendes.ValorImplantacao;
            ValorMensalidade = Dto.IMendes.ValorMensalidade;
            AssumirTributacaoParaTodosOsTiposDePessoa = Dto.IMendes.AssumirTributacaoParaTodosOsTiposDePessoa;
            UfsSelecionadas = new Lista<UFSelecionadaViewModel>(Dto.IMendes.Ufs.Select(ObterUFSelecionadaViewModel));
            CaracteristicasTributariasSelecionadas = new Lista<CaracteristicaTributariaSelecionadaViewModel>(Dto.IMendes.CaracteristicasTributarias.Select(ObterCaracteristicaTributariaSelecionadaViewModel));
            ProduzidaZonaFrancaManaus = Dto.IMendes.ProduzidaZonaFrancaManaus;
            // Falls back to the company's own CNAE when the IMendes CNAE is empty. Example: an
            // empty IMendes value with a company CNAE present shows the company CNAE.
            Cnae = Dto.IMendes.Cnae.IsNullOrEmpty() ? Dto.Cnae : Dto.IMendes.Cnae;
            SanearProdutosSemCodigoBarras = Dto.IMendes.SanearProdutosSemCodigoBarras;
        }

        private UFSelecionadaViewModel ObterUFSelecionadaViewModel(UFDto uf)
        {
            return new UFSelecionadaViewModel(uf, Remover);
        }

        private CaracteristicaTributariaSelecionadaViewModel ObterCaracteristicaTributariaSelecionadaViewModel(CnaeCaracTrib caracteristicaTributaria)
        {
            // Uses the same integer code and description as AdicionarCaracteristicaTributaria, so
            // the duplicate check treats loaded items and newly added items alike.
            return new CaracteristicaTributariaSelecionadaViewModel(new CodigoDescricaoDto() { Codigo = (Int32)caracteristicaTributaria, Descricao = HelperEnum.RetornarDescricao(caracteristicaTributaria) }, RemoverCaracteristicaTributaria);
        }

        /// <summary>
        /// Writes back only when the target is a PessoaDto whose legal-entity emitter flag is set;
        /// otherwise the DTO is left unchanged. A new IMendesDto, built from each list's
        /// ItemSelecionado and the scalar properties, replaces the previous one.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            if (pessoaDto == null || !pessoaDto.Juridica.Emitente.IsEmitente)
            {
                return;
            }

            // The Select calls are deferred, so the characteristics and UFs are mapped when the
            // DTO's sequences are enumerated, not here; the characteristics are resolved back to
            // enum values by their description.
            var dtoFilho = new IMendesDto()
            {
                TipoAtividade = TipoAtividade.ItemSelecionado.Value,
                RegimeEspecial = RegimeEspecial.ItemSelecionado.Value,
                CodigoFaixa = CodigoFaixa.ItemSelecionado.Value,
                Perfil = Perfil.ItemSelecionado.Value,
                CnpjRevenda = CnpjRevenda,
                RazaoSocialRevenda = RazaoSocialRevenda,
                TelefoneRevenda = TelefoneRevenda,
                EmailRevenda = EmailRevenda,
                ValorImplantacao = ValorImplantacao,
                ValorMensalidade = ValorMensalidade,
                AssumirTributacaoParaTodosOsTiposDePessoa = AssumirTributacaoParaTodosOsTiposDePessoa,
                CaracteristicasTributarias = CaracteristicasTributariasSelecionadas.Itens.Select(x => HelperEnum.RetornarValorPelaDescricao<CnaeCaracTrib>(x.CaracteristicaTributaria.Descricao)),
                SubstitutoDoIcms = SubstitutoDoIcms.ItemSelecionado.Value,
                Ufs = UfsSelecionadas.Itens.Select(x => x.UF),
                FinalidadeMercadoria = FinalidadeMercadoria.ItemSelecionado.Value,
                ProduzidaZonaFrancaManaus = ProduzidaZonaFrancaManaus,
                Cnae = Cnae.ToStringEmptyWhenNull(),
                SanearProdutosSemCodigoBarras = SanearProdutosSemCodigoBarras
            };

            pessoaDto.Juridica.Emitente.IMendes = dtoFilho;
            
            base.AtualizarDto(ref pessoaDto);
        }

        public ICommand AssinarServicoCommand { get; set; }
        public ICommand AdicionarUfCommand { get; set; }
        public ICommand AdicionarCaracteristicaTributariaCommand { get; set; }
        public ICommand ProcessarSelecaoCodigoBarrasArtificialCommand { get; set; }
        public ICommand MostrarAvisoSubstitutoDoIcmsCommand { get; set; }
        public ICommand MostrarAvisoFinalidadeCommand { get; set; }
        public ICommand MostrarAvisoCaracteristicasTributariasCommand { get; set; }
        public ICommand MostrarAvisoSanearProdutosSemCodigoBarrasCommand { get; set; }

        /// <summary>
        /// Releases the base first, then detaches from the PropertyChanged event of the shared
        /// emitter, so no band rebuild reaches a disposed view model.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            TipoJuridicaViewModel.Emitente.PropertyChanged -= EmitenteOnPropertyChanged;
        }
    }
}
