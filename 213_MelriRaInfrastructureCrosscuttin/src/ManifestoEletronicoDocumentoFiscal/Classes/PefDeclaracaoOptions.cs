using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    /// <summary>
    /// Campos operacionais que não existem no XML do MDF-e e precisam ser fornecidos
    /// pelo chamador ao gerar o PEF a partir do XML.
    /// </summary>
    public sealed class PefDeclaracaoOptions
    {
        /// <summary>Tipo da operação de transporte. 2 = fracionado; 3 dispensa o CPF/CNPJ do destinatário.</summary>
        public int TipoOperacao { get; set; } = 1;

        /// <summary>
        /// Data final da viagem. Se não informada, usa a data de início da viagem + 30 dias.
        /// </summary>
        public DateTime DataFimViagem { get; set; }

        /// <summary>
        /// CPF/CNPJ do destinatário. Ignorado quando <see cref="TipoOperacao"/> = 3.
        /// </summary>
        public string CpfCnpjDestinatario { get; set; }

        /// <summary>
        /// Número de eixos do veículo de tração. Padrão: 3.
        /// </summary>
        public int NumeroEixosVeiculoTracao { get; set; } = 3;

        /// <summary>
        /// Número de eixos de cada reboque. Padrão: 2.
        /// </summary>
        public int NumeroEixosReboque { get; set; } = 2;

        /// <summary>
        /// When set, these codes replace the municipality codes read from the XML, but they are
        /// used only where a point has neither coordinates nor a CEP.
        /// </summary>
        public string CodigoMunicipioOrigem { get; set; }
        public string CodigoMunicipioDestino { get; set; }
        /// <summary>
        /// Null sends a distance of 0.
        /// </summary>
        public int? DistanciaPercorridaKm { get; set; }

        /// <summary>Código da natureza da carga (não consta no XML do MDF-e).</summary>
        public string CodigoNaturezaCarga { get; set; }

        /// <summary>Indicadores operacionais (alto desempenho, retorno vazio, composição veicular).</summary>
        public PefIndicadoresOperacionaisInput IndicadoresOperacionais { get; set; }

        /// <summary>Justificativa da operação em contingência. Quando preenchida, <c>indContingencia</c> = true.</summary>
        public string JustificativaContingencia { get; set; }

        /// <summary>Número da conta, usado quando há dados bancários (TipoPagamento=2).</summary>
        public string IdentificadorMeioPagamento { get; set; }

        /// <summary>Identificador PIX. Quando preenchido, TipoPagamento = 6 (PIX) e os campos bancários são ignorados.</summary>
        public string IdentificadorPix { get; set; }

        /// <summary>Chave PIX, enviada quando há identificador PIX.</summary>
        public string ChavePix { get; set; }
    }
}
