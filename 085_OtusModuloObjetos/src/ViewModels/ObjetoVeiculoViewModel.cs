/*
 * A view model for editing a vehicle object, built on ObjetoBase. ProjectedAsViewModel copies the
 * DTO fields into bindable properties, and AtualizarDto writes them back before handing over to
 * the base class. When Placa is set to a value that differs from the DTO's, a server check for
 * duplicate plates runs, and its result is stored in PlacaNaoCadastrada. That flag, together with
 * a seven-character plate, enables PesquisarPlacaCommand, which queries the plate service and
 * fills the vehicle fields from the answer. TipoCombustivel is assigned only in
 * ProjectedAsViewModel within this class, so the lookup and AtualizarDto depend on that method
 * having run first.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TipoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaPlaca;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.Services;

namespace Otus.Modulo.Objetos.ViewModels
{
    public class ObjetoVeiculoViewModel : ObjetoBase
    {
        /// <summary>
        /// Created by the factory in the constructor, so each view model has its own instance.
        /// </summary>
        private readonly IConsultaPlacaService _consultaPlacaService;

        public ObjetoVeiculoViewModel(ObjetoDto dto)
            : base(dto)
        {
            // The command is enabled only while PodePesquisarPlaca returns true.
            PesquisarPlacaCommand = new DelegateCommand(PesquisarPlaca, PodePesquisarPlaca);
            _consultaPlacaService = ConsultaPlacaServiceFactory.Create();
        }

        public bool Veiculo
        {
            // Always true, and AtualizarDto copies it into the DTO, so a saved object is marked as
            // a vehicle.
            get { return true; }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Placa' é obrigatório.")]
        public string Placa
        {
            get { return GetProperty(() => Placa); }
            set
            {
                // The callback compares against Dto.Placa, so the duplicate check is skipped when
                // the plate equals the stored one, as happens when ProjectedAsViewModel loads it.
                SetProperty(() => Placa, value,
                            () =>
                            {
                                if (Placa != Dto.Placa)
                                {
                                    VerificarPlacaCadastrada();
                                }
                            });
            }
        }

        public string MarcaVeiculo
        {
            get { return GetProperty(() => MarcaVeiculo); }
            set { SetProperty(() => MarcaVeiculo, value); }
        }

        public string ModeloVeiculo
        {
            get { return GetProperty(() => ModeloVeiculo); }
            set { SetProperty(() => ModeloVeiculo, value); }
        }

        public string Chassi
        {
            get { return GetProperty(() => Chassi); }
            set { SetProperty(() => Chassi, value); }
        }

        public string Renavam
        {
            get { return GetProperty(() => Renavam); }
            set { SetProperty(() => Renavam, value); }
        }

        public string Cor
        {
            get { return GetProperty(() => Cor); }
            set { SetProperty(() => Cor, value); }
        }

        public int AnoFabricacao
        {
            get { return GetProperty(() => AnoFabricacao); }
            set { SetProperty(() => AnoFabricacao, value); }
        }

        /// <summary>
        /// A plain auto-property that raises no change notification; ProjectedAsViewModel replaces
        /// it with a new combo view model.
        /// </summary>
        public TipoCombustivelComboBoxViewModel TipoCombustivel
        {
            get; set;
        }

        /// <summary>
        /// Gates the lookup command. It is true when the plate passed the duplicate check or the
        /// object is already persisted.
        /// </summary>
        public bool PlacaNaoCadastrada
        {
            get { return GetProperty(() => PlacaNaoCadastrada); }
            set { SetProperty(() => PlacaNaoCadastrada, value); }
        }
        
        public string Cilindrada
        {
            get { return GetProperty(() => Cilindrada); }
            set { SetProperty(() => Cilindrada, value); }
        }

        public string Potencia
        {
            get { return GetProperty(() => Potencia); }
            set { SetProperty(() => Potencia, value); }
        }

        public string Motor
        {
            get { return GetProperty(() => Motor); }
            set { SetProperty(() => Motor, value); }
        }

        public string Segmento
        {
            get { return GetProperty(() => Segmento); }
            set { SetProperty(() => Segmento, value); }
        }

        #region Métodos

        private bool PodePesquisarPlaca()
        {
            if (string.IsNullOrWhiteSpace(Placa)) return false;
            // Separators are stripped before counting. For example, "ABC-1234" becomes "ABC1234",
            // which has length 7, so the lookup is allowed if PlacaNaoCadastrada is true.
            // "ABC-123" gives length 6 and blocks it.
            return HelperString.RemoverPontoBarraHifen(Placa).Length.Equals(7) && PlacaNaoCadastrada;
        }

        private void PesquisarPlaca()
        {
            try
            {
                ProcessMessages();

                // The token comes from the general system configuration,
                // ConfiguracaoDto.Geral.TokenPlacaFipe.
                var placaInfo = _consultaPlacaService.RetornarInformacaoPlaca(Placa, ConfiguracaoDto.Geral.TokenPlacaFipe.Valor);

                // A null result is turned into an exception, so the catch shows the same dialog as
                // a service failure and no field is changed.
                if(HelperObject.IsNull(placaInfo))
                {
                    throw new Exception("Informações não localizadas.");
                }

                AnoFabricacao = placaInfo.AnoFabricacao;
                Chassi = HelperString.ToStringEmptyWhenNull(placaInfo.Chassi);
                Cor = HelperString.ToStringEmptyWhenNull(placaInfo.Cor);

                if (HelperObject.IsNotNull(placaInfo.Combustivel) && !HelperString.IsNullOrEmpty(placaInfo.Combustivel))
                {
                    // Looks for an exact, case-insensitive description match. FirstOrDefault
                    // leaves no item selected when nothing matches.
                    TipoCombustivel.ItemSelecionado = TipoCombustivel.Itens.FirstOrDefault(x => x.Descricao.ToLower().Equals(placaInfo.Combustivel?.ToLower()));
                }

                // This fallback handles combined-fuel text that did not match any description
                // exactly, and selects the item whose Codigo is 14.
                if (!TipoCombustivel.PossuiItemSelecionado && placaInfo.Combustivel != null && placaInfo.Combustivel.Contains("ALCOOL / GASOLINA"))
                {
                    TipoCombustivel.Posicionar(x => x.Codigo == 14);
                }

                // The last fallback picks the first item, so the DTO still receives some fuel
                // type.
                if (!TipoCombustivel.PossuiItemSelecionado)
                {
                    TipoCombustivel.PosicionarNoPrimeiro();
                }

                MarcaVeiculo = HelperString.ToStringEmptyWhenNull(placaInfo.Marca);
                ModeloVeiculo = HelperString.ToStringEmptyWhenNull(placaInfo.Modelo);
                Cilindrada = HelperString.ToStringEmptyWhenNull(placaInfo.Cilindrada);
                Potencia = HelperString.ToStringEmptyWhenNull(placaInfo.Potencia);
                Motor = HelperString.ToStringEmptyWhenNull(placaInfo.Motor);
                Segmento = HelperString.ToStringEmptyWhenNull(placaInfo.Segmento);
            }
            catch (Exception ex)
            {
                // Every failure, including a null result, ends here. Fields assigned before the
                // failure keep their new values.
                DialogoFactory.MostrarDialogoConfirma($"Não foi possível consultar a placa!{Environment.NewLine}{ex.Message}");
            }
        }

        public void VerificarPlacaCadastrada()
        {
            // Plates that are not yet seven characters after stripping skip the server call and
            // leave PlacaNaoCadastrada as it was.
            if (!HelperString.RemoverPontoBarraHifen(Placa).Length.Equals(7)) return;

            // Asks the module service, through the DadosSistema channel, whether the plate is
            // already in use, passing this object's Dto.Id along with it.
            if (DadosSistema.GetService().Canal<IObjetoModuleService, bool>(o => o.VeiculoJaCadastrado(Placa, Dto.Id)))
            {
                DialogoFactory.MostrarDialogoConfirma($"Placa já cadastrada em outro veículo!");
                // Marking the view model invalid and clearing the flag disables the lookup command
                // until a plate passes the check.
                Valido = false;
                PlacaNaoCadastrada = false;
            }
            else
            {
                PlacaNaoCadastrada = true;
            }
        }

        public override void ProjectedAsViewModel()
        {
            Chassi = Dto.Chassi;
            Renavam = Dto.Renavam;
            Cor = Dto.Cor;
            // A year of 0 is treated as unset and defaults to the current year.
            AnoFabricacao = Dto.AnoFabricacao == 0 ? DateTime.Now.Year : Dto.AnoFabricacao;
            TipoCombustivel = new TipoCombustivelComboBoxViewModel(Dto.TipoCombustivel);
            MarcaVeiculo = Dto.Marca;
            ModeloVeiculo = Dto.Modelo;
            // Placa now equals Dto.Placa, so the setter callback skips the duplicate check while
            // loading.
            Placa = Dto.Placa;
            // Assigned after Placa. Persisted objects start enabled, while a new (transient)
            // object keeps the lookup disabled until VerificarPlacaCadastrada succeeds.
            PlacaNaoCadastrada = !Dto.IsTransient();
            Cilindrada = Dto.Cilindrada;
            Potencia = Dto.Potencia;
            Motor = Dto.Motor;
            Segmento = Dto.Segmento;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // If the target is not an ObjetoDto, it is left untouched and the base class is not
            // called.
            var objetoDto = dto as ObjetoDto;
            if (objetoDto == null) return;

            objetoDto.Veiculo = Veiculo;
            objetoDto.Placa = Placa;
            objetoDto.Chassi = Chassi;
            objetoDto.Renavam = Renavam;
            objetoDto.Cor = Cor;
            objetoDto.AnoFabricacao = AnoFabricacao;
            objetoDto.TipoCombustivel = TipoCombustivel.ItemSelecionado;
            objetoDto.Cilindrada = Cilindrada;
            objetoDto.Potencia = Potencia;
            objetoDto.Motor = Motor;
            objetoDto.Segmento = Segmento;

            // The vehicle fields are written first, then the base class receives the cast
            // reference to fill the shared fields.
            base.AtualizarDto(ref objetoDto);
        }
        #endregion

        #region Commands

        public System.Windows.Input.ICommand PesquisarPlacaCommand { get; set; }

        #endregion
    }
}
