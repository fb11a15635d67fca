/*
 * Backs the delivery step of a Shopee listing form: package weight and dimensions, a made-to-order
 * flag with its days to ship, and a list of carriers the user can select. ProjectedAsViewModel
 * loads the carriers from the Shopee API service, overlays the listing's saved logistics on them
 * by carrier id, and copies the dimensions and order settings from the DTO. Each carrier's change
 * events are subscribed so that Valid and Error are raised again whenever a carrier is edited.
 * AtualizarDto writes the edited state back into the DTO, and Dispose removes the subscriptions.
 * On top of base validation, the form is valid only if at least one carrier is both selected and
 * enabled.
 */
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.AnunciosShopee.ViewModels
{
    public class AnuncioShopeeEntregaViewModel : ViewModelDtoBase<AnuncioDto>
    {
        /// <summary>
        /// Filled only by ProjectedAsViewModel, so the list is empty until loading finishes and
        /// PossuiEntregaAtiva stays false until then.
        /// </summary>
        public Lista<Transportadora> Transportadoras { get; set; } = new Lista<Transportadora>();

        public AnuncioShopeeEntregaViewModel(AnuncioDto dto) : base(dto)
        {
        }

        /// <summary>
        /// A carrier that is selected but disabled in the store does not count, so selection alone
        /// does not make the form valid.
        /// </summary>
        private bool PossuiEntregaAtiva
        {
            get
            {
                return Transportadoras.Itens.Any(x => x.Selecionada && x.Ativo);
            }
        }

        public override bool Valid => base.Valid && PossuiEntregaAtiva;

        /// <summary>
        /// The message depends on whether anything is selected. For example, if one carrier is
        /// selected with Ativo false, the message asks the user to enable it in Seller Center. If
        /// nothing is selected, the message says at least one option is required.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                var lista = base.Pendencies.ToList();
                if (PossuiEntregaAtiva == false)
                    lista.Add(
                        Transportadoras.Itens.Any(x => x.Selecionada)
                            ? "As opções de entrega marcadas estão desativadas na loja Shopee. Ative-as no Seller Center ou marque outra opção."
                            : "É obrigatório ativar ao menos uma opção de entrega.");
                return lista.ToArray();
            }
        }
        #region COMPONENTES

        /// <summary>
        /// Peso is a double while the three dimensions are ints; each property carries the same
        /// attribute with its own required-field message.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "É obrigatório cadastrar Peso.")]
        public double Peso
        {
            get { return GetProperty(() => Peso); }
            set { SetProperty(() => Peso, value); }
        }
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "É obrigatório cadastrar Altura.")]
        public int Altura
        {
            get { return GetProperty(() => Altura); }
            set { SetProperty(() => Altura, value); }
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "É obrigatório cadastrar Largura.")]
        public int Largura
        {
            get { return GetProperty(() => Largura); }
            set { SetProperty(() => Largura, value); }
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "É obrigatório cadastrar Comprimento.")]
        public int Comprimento
        {
            get { return GetProperty(() => Comprimento); }
            set { SetProperty(() => Comprimento, value); }
        }

        public bool SobEncomenda
        {
            get { return GetProperty(() => SobEncomenda); }
            set { SetProperty(() => SobEncomenda, value); }
        }

        /// <summary>
        /// Kept in the DTO only while SobEncomenda is true; AtualizarDto stores 0 otherwise.
        /// </summary>
        public int DiasParaEnvio
        {
            get { return GetProperty(() => DiasParaEnvio); }
            set { SetProperty(() => DiasParaEnvio, value); }
        }



        #endregion

        /// <summary>
        /// Because the method is async void, callers cannot await it, and Transportadoras may still
        /// be empty when the call returns. The loader is hidden after the try/catch whether or not
        /// loading failed.
        /// </summary>
        public override async void ProjectedAsViewModel()
        {
            LoaderProcessoService.MostrarLoader("Obtendo transportadoras...");
            try
            {
                var logistics = await DadosSistema.GetShopeeApiService().ObterTransportadorasAsync();
                // Only the first entry of each channel's size_list becomes IdTamanho.
                Transportadoras.Adicionar(logistics.response.logistics_channel_list
                    .Select(transpotadora => new Transportadora
                    {
                        Nome = transpotadora.logistics_channel_name,
                        IdTamanho = HelperString.ToInt(transpotadora.size_list.FirstOrDefault()),
                        IdTransportadora = transpotadora.logistics_channel_id,
                        Ativo = transpotadora.enabled,
                        PermiteFreteGratis = transpotadora.PermiteFreteGratis,
                        FreteGratis = transpotadora.freteGratis,
                        Selecionada = transpotadora.selecionada
                    }).ToList());

                Peso = Dto.Dimencoes.Peso;
                Altura = Dto.Dimencoes.Altura;
                Largura = Dto.Dimencoes.Largura;
                Comprimento = Dto.Dimencoes.Comprimento;

                Transportadoras.Itens.ForEach(x =>
                {
                    // Saved entries are matched by IdTransportadora and override the API's name,
                    // size and selection, but Ativo always comes from the API. FreteGratis
                    // survives only if the channel allows free shipping; for example, a saved
                    // value of true with PermiteFreteGratis false becomes false. Carriers missing
                    // from the DTO keep their API values, and saved entries with no matching API
                    // channel are dropped.
                    var transportadoraDto = Dto.Logistica.FirstOrDefault(y => y.IdTransportadora == x.IdTransportadora);
                    if (transportadoraDto != null)
                    {
                        x.Nome = transportadoraDto.Nome;
                        x.IdTamanho = transportadoraDto.IdTamanho;
                        x.IdTransportadora = transportadoraDto.IdTransportadora;
                        x.FreteGratis = transportadoraDto.FreteGratis && x.PermiteFreteGratis;
                        x.Selecionada = transportadoraDto.Selecionada;
                    }

                    // Every carrier is subscribed, matched or not, so any property change on any
                    // carrier re-evaluates Valid and Error.
                    x.PropertyChanged += TransportadoraOnPropertyChanged;
                });

                // Raised once after the list is built so the view reflects validity computed from
                // the loaded carriers.
                RaisePropertiesChanged(() => Valid, () => Error);

                SobEncomenda = Dto.SobEncomenda;
                DiasParaEnvio = Dto.DiasParaEnvio;
            }
            catch (System.Exception ex)
            {
                ex.ShowLastException();
            }
            LoaderProcessoService.EsconderLoader();
        }

        /// <summary>
        /// Builds new Dimencoes and Logistica objects instead of editing the existing ones, so the
        /// DTO's previous values are replaced wholesale. Every carrier is written, selected or not,
        /// with Ativo as reported by the API.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var anuncioDto = dto as AnuncioDto;
            anuncioDto.SobEncomenda = SobEncomenda;
            // For example, with SobEncomenda false and DiasParaEnvio 5, the DTO stores 0.
            anuncioDto.DiasParaEnvio = SobEncomenda ? DiasParaEnvio : 0;
            anuncioDto.Dimencoes = new DimencoesDto
            {
                Peso = Peso,
                Altura = Altura,
                Largura = Largura,
                Comprimento = Comprimento
            };
            anuncioDto.Logistica = Transportadoras.Itens.Select(transpotadora => new LogisticaDto
            {
                Nome = transpotadora.Nome,
                IdTamanho = transpotadora.IdTamanho,
                IdTransportadora = transpotadora.IdTransportadora,
                Ativo = transpotadora.Ativo,
                FreteGratis = transpotadora.FreteGratis,
                Selecionada = transpotadora.Selecionada
            }).ToList();

            base.AtualizarDto(ref anuncioDto);
        }

        private void TransportadoraOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertiesChanged(() => Valid, () => Error);
        }

        public override void Dispose()
        {
            // Detaches the handlers added during loading so the carriers no longer hold references
            // to this view model.
            Transportadoras.Itens.ForEach(x => x.PropertyChanged -= TransportadoraOnPropertyChanged);
            base.Dispose();
        }

        /// <summary>
        /// One bindable carrier row; its values come from the API and the saved DTO as described in
        /// ProjectedAsViewModel.
        /// </summary>
        public class Transportadora : DevExpress.Mvvm.BindableBase
        {
            public string Nome
            {
                get { return GetProperty(() => Nome); }
                set { SetProperty(() => Nome, value); }
            }

            public int IdTamanho
            {
                get { return GetProperty(() => IdTamanho); }
                set { SetProperty(() => IdTamanho, value); }
            }

            public decimal TaxaEnvio
            {
                get { return GetProperty(() => TaxaEnvio); }
                set { SetProperty(() => TaxaEnvio, value); }
            }

            public int IdTransportadora
            {
                get { return GetProperty(() => IdTransportadora); }
                set { SetProperty(() => IdTransportadora, value); }
            }

            public bool Ativo
            {
                get { return GetProperty(() => Ativo); }
                set
                {
                    // FreteGratisHabilitado is computed from Ativo and PermiteFreteGratis, so both
                    // setters raise its change notification from their change callback to keep
                    // bindings to it current.
                    SetProperty(() => Ativo, value, () =>
                    {
                        RaisePropertyChanged(() => FreteGratisHabilitado);
                    });
                }
            }

            public bool PermiteFreteGratis
            {
                get { return GetProperty(() => PermiteFreteGratis); }
                set
                {
                    SetProperty(() => PermiteFreteGratis, value, () =>
                    {
                        RaisePropertyChanged(() => FreteGratisHabilitado);
                    });
                }
            }

            /// <summary>
            /// True only when the carrier is enabled and its channel allows free shipping.
            /// </summary>
            public bool FreteGratisHabilitado => Ativo && PermiteFreteGratis;

            public bool FreteGratis
            {
                get { return GetProperty(() => FreteGratis); }
                set { SetProperty(() => FreteGratis, value); }
            }

            public bool Selecionada
            {
                get { return GetProperty(() => Selecionada); }
                set { SetProperty(() => Selecionada, value); }
            }
        }
    }
}
