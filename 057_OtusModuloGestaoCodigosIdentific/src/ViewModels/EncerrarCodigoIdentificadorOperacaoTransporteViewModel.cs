/*
 * Holds the form data for closing a transport operation identifier. ProjectedAsViewModel fills it
 * from the manifest DTO and the identifier DTO given to the constructor, the view binds to and
 * edits its properties, and ObterDto packs the values into a closure request DTO. Municipalities
 * are chosen through selection command parameters that open a municipality list view, and each CEP
 * setter refreshes the flag that enables the matching coordinate fields. A small tab view model at
 * the end wraps an instance of this class under a fixed key and title.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoCodigoIdentificadorOperacaoTransporte;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoCodigosIdentificadoresOperacoesTransporte.ViewModels
{
    public class EncerrarCodigoIdentificadorOperacaoTransporteViewModel : ViewModelDtoBase<CodigoIdentificadorOperacaoTransporteDto>
    {
        /// <summary>
        /// Source of the prefilled origin, destination, distance and weight values; read only by
        /// ProjectedAsViewModel.
        /// </summary>
        private readonly ManifestoEletronicoDocumentoFiscalDto _mdfe;
        /// <summary>
        /// Supplies the operation code for prefill and the TipoOperacao that ObterDto checks; the
        /// CodigoIdentificadorOperacaoTransporte property is never set from it in this class.
        /// </summary>
        private readonly CodigoIdentificadorOperacaoTransporteDto _codigoIdentificadorOperacaoTransporte;

        public EncerrarCodigoIdentificadorOperacaoTransporteViewModel(ManifestoEletronicoDocumentoFiscalDto mdfe, CodigoIdentificadorOperacaoTransporteDto codigoIdentificadorOperacaoTransporte)
        {
            _mdfe = mdfe;
            _codigoIdentificadorOperacaoTransporte = codigoIdentificadorOperacaoTransporte;
        }

        public CodigoIdentificadorOperacaoTransporteDto CodigoIdentificadorOperacaoTransporte
        {
            get { return GetProperty(() => CodigoIdentificadorOperacaoTransporte); }
            set { SetProperty(() => CodigoIdentificadorOperacaoTransporte, value); }
        }

        public string CodigoIdentificacaoOperacao
        {
            get { return GetProperty(() => CodigoIdentificacaoOperacao); }
            set { SetProperty(() => CodigoIdentificacaoOperacao, value); }
        }

        public SelecaoCommandParameter<MunicipioDto> MunicipioOrigemCommandParameter
        {
            get
            {
                // Each read returns a new parameter naming the municipality list view, with a
                // callback that stores the picked municipality in MunicipioOrigem.
                return new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView", municipio =>
                {
                    MunicipioOrigem = municipio;
                });
            }
        }

        public MunicipioDto MunicipioOrigem
        {
            get { return GetProperty(() => MunicipioOrigem); }
            set { SetProperty(() => MunicipioOrigem, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Município de origem' é obrigatório.")]
        public string MunicipioOrigemNome
        {
            get
            {
                // Returns empty both for null and for the MunicipioDtoNull placeholder, so the
                // Required attribute reports the field as missing in either case; otherwise Nome
                // "Santos" with Sigla "SP" gives "Santos - SP".
                if (!MunicipioOrigem.IsNull() && !MunicipioOrigem.Is<MunicipioDtoNull>())
                {                                        
                    return string.Format("{0} - {1}", (string)MunicipioOrigem.Nome, (string)MunicipioOrigem.UF.Sigla);
                }

                return string.Empty;
            }
        }

        public string CepOrigem
        {
            get { return GetProperty(() => CepOrigem); }
            set 
            { 
                // HabilitarCoordenadasOrigem has no stored value and is derived from CepOrigem, so
                // this callback raises its change notice to make bindings re-read it.
                SetProperty(() => CepOrigem, value, () => 
                { 
                    RaisePropertyChanged(() => HabilitarCoordenadasOrigem);
                }); 
            }
        }

        public bool HabilitarCoordenadasOrigem
        {
            // True when CepOrigem is null or ApenasNumeros yields an empty or null string, so the
            // coordinate fields are enabled only when no usable CEP is present.
            get { return string.IsNullOrEmpty(CepOrigem?.ApenasNumeros()); }            
        }

        public string LatitudeOrigem
        {
            get { return GetProperty(() => LatitudeOrigem); }
            set { SetProperty(() => LatitudeOrigem, value); }
        }

        public string LongitudeOrigem
        {
            get { return GetProperty(() => LongitudeOrigem); }
            set { SetProperty(() => LongitudeOrigem, value); }
        }

        public SelecaoCommandParameter<MunicipioDto> MunicipioDestinoCommandParameter
        {
            get
            {
                // Same pattern as the origin parameter, but the callback stores the pick in
                // MunicipioDestino.
                return new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView", municipio =>
                {
                    MunicipioDestino = municipio;
                });
            }
        }

        public MunicipioDto MunicipioDestino
        {
            get { return GetProperty(() => MunicipioDestino); }
            set { SetProperty(() => MunicipioDestino, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Município de destino' é obrigatório.")]
        public string MunicipioDestinoNome
        {
            get
            {
                // Same rule as MunicipioOrigemNome: a null or MunicipioDtoNull destination yields
                // an empty string and fails the Required check.
                if (!MunicipioDestino.IsNull() && !MunicipioDestino.Is<MunicipioDtoNull>())
                {
                    return string.Format("{0} - {1}", (string)MunicipioDestino.Nome, (string)MunicipioDestino.UF.Sigla);
                }

                return string.Empty;
            }
        }

        public string CepDestino
        {
            get { return GetProperty(() => CepDestino); }
            set 
            { 
                // Keeps HabilitarCoordenadasDestino in step with CepDestino, just as the origin
                // CEP setter does.
                SetProperty(() => CepDestino, value, () => 
                { 
                    RaisePropertyChanged(() => HabilitarCoordenadasDestino);
                }); 
            }
        }

        public bool HabilitarCoordenadasDestino
        {
            // True when CepDestino is null or reduces to an empty or null string through
            // ApenasNumeros.
            get { return string.IsNullOrEmpty(CepDestino?.ApenasNumeros()); }            
        }

        public string LatitudeDestino
        {
            get { return GetProperty(() => LatitudeDestino); }
            set { SetProperty(() => LatitudeDestino, value); }
        }

        public string LongitudeDestino
        {
            get { return GetProperty(() => LongitudeDestino); }
            set { SetProperty(() => LongitudeDestino, value); }
        }

        public int DistanciaPercorridaKm
        {
            get { return GetProperty(() => DistanciaPercorridaKm); }
            set { SetProperty(() => DistanciaPercorridaKm, value); }
        }

        public int QtdViagens
        {
            get { return GetProperty(() => QtdViagens); }
            set { SetProperty(() => QtdViagens, value); }
        }

        public decimal PesoCarga
        {
            get { return GetProperty(() => PesoCarga); }
            set { SetProperty(() => PesoCarga, value); }
        }

        /// <summary>
        /// Needs both constructor arguments; only the first loading municipality becomes the
        /// origin, and the CEP setters run their callbacks here, so the coordinate flags are
        /// refreshed as part of the prefill.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            this.CodigoIdentificacaoOperacao = _codigoIdentificadorOperacaoTransporte.IdOperacaoTransporte;

            this.MunicipioOrigem = _mdfe.MunicipiosCarregamento.FirstOrDefault();
            this.CepOrigem = _mdfe.ProdutoPredominante.CargaLotacao.Carregamento.Cep;
            // Commas in the latitude become dots, so "-23,5" is stored as "-23.5"; the other
            // coordinates are copied as they are.
            this.LatitudeOrigem = _mdfe.ProdutoPredominante.CargaLotacao.Carregamento.Latitude.Replace(",", ".");
            this.LongitudeOrigem = _mdfe.ProdutoPredominante.CargaLotacao.Carregamento.Longitude;

            // The destination municipality is taken from the first unloading entry's Municipio
            // member, not from the entry itself as with the origin.
            this.MunicipioDestino = _mdfe.MunicipiosDescarregamento.FirstOrDefault().Municipio;
            this.CepDestino = _mdfe.ProdutoPredominante.CargaLotacao.Carregamento.Cep;
            this.LatitudeDestino = _mdfe.ProdutoPredominante.CargaLotacao.Carregamento.Latitude;
            this.LongitudeDestino = _mdfe.ProdutoPredominante.CargaLotacao.Carregamento.Longitude;
            this.DistanciaPercorridaKm = _mdfe.DistanciaPercorridaKm;
            // Starts at one trip; the user can change it before ObterDto runs.
            this.QtdViagens = 1;
            this.PesoCarga = _mdfe.TotalPesoBruto;
        }

        /// <summary>
        /// Builds a single origin–destination pair from the current property values, converting
        /// each string field with the ToStringEmptyWhenNull or ToStringOrEmpty helpers. The pair is
        /// attached only for one operation type; every other type gets a null OrigemDestino. Cargo
        /// data and the operation code are always sent.
        /// </summary>
        public PefEncerramentoRequestDto ObterDto()
        {
            // ORIGEM
            PefEncerramentoLocalOrigemDto localOrigem = new PefEncerramentoLocalOrigemDto()
            {
                CodigoMunicipioOrigem = MunicipioOrigem.CodigoIbge.ToStringOrEmpty(),
                CepOrigem = CepOrigem.ToStringEmptyWhenNull(),
                LatitudeOrigem = LatitudeOrigem.ToStringEmptyWhenNull(),
                LongitudeOrigem = LongitudeOrigem.ToStringEmptyWhenNull()
            };

            // DESTINO
            PefEncerramentoLocalDestinoDto localDestino = new PefEncerramentoLocalDestinoDto()
            {
                CodigoMunicipioDestino = MunicipioDestino.CodigoIbge.ToStringOrEmpty(),
                CepDestino = CepDestino.ToStringEmptyWhenNull(),
                LatitudeDestino = LatitudeDestino.ToStringEmptyWhenNull(),
                LongitudeDestino = LongitudeDestino.ToStringEmptyWhenNull()
            };

            // ORIGEM|DESTINO
            var origemDestinos = new List<PefEncerramentoOrigemDestinoDto>()
            {
                new PefEncerramentoOrigemDestinoDto()
                {
                    // This one-element list is the only route entry the request can carry,
                    // combining origin, destination, DistanciaPercorridaKm and QtdViagens.
                    Origem = localOrigem,
                    Destino = localDestino,
                    DistanciaPercorrida = DistanciaPercorridaKm,
                    QtdViagens = QtdViagens
                }
            };

            // DADOS CARGA
            PefEncerramentoDadosCargaDto dadosCarga = new PefEncerramentoDadosCargaDto()
            {
                PesoTotalCarga = PesoCarga
            };

            // REQUEST
            PefEncerramentoRequestDto pefEncerramentoRequestDto = new PefEncerramentoRequestDto()
            {
                CodigoIdentificacaoOperacao = CodigoIdentificacaoOperacao,
                OrigemDestino = (_codigoIdentificadorOperacaoTransporte.TipoOperacao == TipoOperacao.OperacaoTransporteLocalCarregamentoMesmoCodigoIntegracao) ? origemDestinos : null,
                DadosCarga = dadosCarga
            };

            // The decision to include the route rests on TipoOperacao from the constructor's
            // identifier DTO, not on any value the user edits.
            return pefEncerramentoRequestDto;
        }
    }

    /// <summary>
    /// Tab wrapper that hands the key "ENCERRAR", the title "Encerrar CIOT" and the wrapped view
    /// model to AbaAuxiliarViewModelBase.
    /// </summary>
    public class EncerrarCodigoIdentificadorOperacaoTransporteAbaViewModel : AbaAuxiliarViewModelBase
    {
        public EncerrarCodigoIdentificadorOperacaoTransporteAbaViewModel(IViewModelDtoBase viewModel)
            : base("ENCERRAR", "Encerrar CIOT", viewModel)
        { }
    }
}
