/*
 * Edits one address (an Endereco with its type and EnderecoDto) inside a person's address list. It
 * also opens a route from the logged-in company to that address. ProjectedAsViewModel reads
 * IsExterior from the DTO, builds the type combo and subscribes to its selection change. Each
 * change of IsExterior or of the selected type rebuilds ViewModel as a national, national-delivery
 * or foreign address editor. AtualizarDto writes the flag and the selected type back to the DTO,
 * then lets the current editor write its own fields. Dispose undoes the combo subscription before
 * disposing the combo and editor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.EnderecosViewModel;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.TiposEndereco;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos
{
    public class EnderecoFichaManutencaoDetalhe : FichaManutencaoDetalheBase<Endereco>
    {
        private readonly IEnumerable<TipoEndereco> _tiposEnderecosDisponiveis;
        private readonly GeradorDeRotasService _geradorDeRotasService;

        public EnderecoFichaManutencaoDetalhe(Endereco baseDto, IEnumerable<TipoEndereco> tiposEnderecosDisponiveis)  : base(baseDto)
        {
            _tiposEnderecosDisponiveis = tiposEnderecosDisponiveis;
            // One route service is created per ficha and reused by every map click, which is why
            // AbrirMapa clears it before adding addresses.
            _geradorDeRotasService = new GeradorDeRotasService();
            AbrirMapaCommand = new DelegateCommand<object>(AbrirMapa, PodeAbrirMapa);
        }

        private void AbrirMapa(object obj)
        {
            // The address routed is the one in the command parameter, not this instance's Dto; a
            // parameter that is not an EnderecoDetalhe ends the call with no loader shown.
            var detalhe = obj as EnderecoFichaManutencaoDetalhe;
            if (HelperObject.IsNull(detalhe))
            {
                return;
            }

            LoaderProcessoService.MostrarLoader("Processando...");
            Task.Run(() =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    try
                    {
                        // A blank API key throws here; the catch shows the error and the finally
                        // still hides the loader shown above.
                        if (string.IsNullOrWhiteSpace(DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor))
                        {
                            throw new Exception("'Api_key' não definida nas configurações do sistema");
                        }

                        // Clearing first keeps the addresses of earlier clicks out of this route.
                        _geradorDeRotasService.LimparEnderecos();

                        var empresaLogada = DadosSistema.EmpresaLogada;
                        // The company address is added before the chosen address, so it is the
                        // first point of the route.
                        _geradorDeRotasService.AdicionarEndereco(empresaLogada.Numero, empresaLogada.Logradouro, empresaLogada.Bairro,
                            empresaLogada.Municipio.Nome, empresaLogada.Municipio.Uf.Sigla, DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);

                        _geradorDeRotasService.AdicionarEndereco(detalhe.Dto.EnderecoDto, DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);

                        // The string returned by GerarRota is passed to Process.Start.
                        Process.Start(_geradorDeRotasService.GerarRota());
                    }
                    catch (Exception e)
                    {
                        e.ShowLastException();
                    }
                    finally
                    {
                        LoaderProcessoService.EsconderLoader();
                    }
                });
            });
        }

        /// <summary>
        /// The command is enabled only while a parameter is bound.
        /// </summary>
        private bool PodeAbrirMapa(object item)
        {
            return HelperObject.IsNotNull(item);
        }

        public TipoEnderecoComboBoxViewModel TiposEndereco
        {
            get { return GetProperty(() => TiposEndereco); }
            set { SetProperty(() => TiposEndereco, value); }
        }

        public bool IsExterior
        {
            get { return GetProperty(() => IsExterior); }
            set { SetProperty(() => IsExterior, value, ProcessarExterior); }
        }

        public EnderecoViewModelBase ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        /// <summary>
        /// Picks the editor: foreign when IsExterior is true, whatever the type. Otherwise it is
        /// national, with the delivery variant (extra recipient fields) only when the selected type
        /// is Entrega. The new editor is projected so it loads its fields from the shared
        /// EnderecoDto.
        /// </summary>
        private void ProcessarExterior()
        {
            EnderecoViewModelBase enderecoViewModel;
            if (IsExterior == false)
            {
                if (!TiposEndereco.ItemSelecionado.Is<Entrega>())
                {
                    enderecoViewModel = new EnderecoNacionalViewModel(Dto.EnderecoDto);
                }
                else
                {
                    enderecoViewModel = new EnderecoNacionalEntregaViewModel(Dto.EnderecoDto);
                }
            }
            else
            {
                enderecoViewModel = new EnderecoExteriorViewModel(Dto.EnderecoDto);
            }

            ViewModel = enderecoViewModel;
            ViewModel.ProjectedAsViewModel();
        }

        public override void ProjectedAsViewModel()
        {
            // IsExterior is set before the combo exists. For true, the callback takes the foreign
            // branch, which never reads TiposEndereco. For false, the value equals the default, so
            // SetProperty runs no callback. The explicit ProcessarExterior call below then builds
            // the editor in either case.
            IsExterior = Dto.EnderecoDto.IsExterior;
            TiposEndereco = new TipoEnderecoComboBoxViewModel(Dto, _tiposEnderecosDisponiveis);
            TiposEndereco.AlterouItemSelecionadoEvent += TiposEnderecoOnAlterouItemSelecionadoEvent;
            ProcessarExterior();
        }

        private void TiposEnderecoOnAlterouItemSelecionadoEvent(object sender, TipoEndereco tipoEndereco)
        {
            ProcessarExterior();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var endereco = (object)dto as Endereco;
            if (endereco == null) return;

            endereco.EnderecoDto.IsExterior = IsExterior;
            endereco.TipoEndereco = TiposEndereco.ItemSelecionado;

            // A property cannot be passed by ref, so the DTO goes through a local. If the editor
            // reassigned that local, the new object would not reach endereco.
            EnderecoDto _enderecoDto_ = endereco.EnderecoDto;
            ViewModel.AtualizarDto(ref _enderecoDto_);
            base.AtualizarDto(ref endereco);
        }

        public override bool Valido
        {
            // The ficha is valid only when the base checks and the current address editor both
            // pass.
            get { return base.Valido && ViewModel.Valido; }
        }

        public override void Dispose()
        {
            // The handler is removed before the combo is disposed so the combo keeps no reference
            // to this ficha.
            TiposEndereco.AlterouItemSelecionadoEvent -= TiposEnderecoOnAlterouItemSelecionadoEvent;
            TiposEndereco.Dispose();
            ViewModel.Dispose();
            base.Dispose();
        }

        public System.Windows.Input.ICommand AbrirMapaCommand { get; set; }
    }
}
