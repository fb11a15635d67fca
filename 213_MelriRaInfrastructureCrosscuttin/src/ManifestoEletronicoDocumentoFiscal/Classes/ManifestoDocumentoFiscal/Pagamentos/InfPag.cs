/*
 * Describes one payer of the transport service: identification, contract value, payment mode,
 * components, installments and bank details, serialized as the infPag group. The Com methods each
 * set one value on this instance and return a new copy from Build, which passes the component
 * list, installment list and bank object by reference, so later changes to them show in every
 * copy. Decimal and flag values are kept in private or ignored members and exposed to the
 * serializer as formatted strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Pagamentos
{
    public class InfPag
    {
        /// <summary>
        /// Kept private so the serializer sees only the ValorContrato string; set it through
        /// ComValorContrato.
        /// </summary>
        private decimal _valorContrato;

        private InfPag()
        {

        }

        private InfPag(
            string nome,
            string cpf,
            string cnpj,
            string idestrangeiro,
            decimal valorcontrato,
            int indicadorpagamento,
            List<Comp> componentes,
            List<InfPrazo> parcelas,
            InfBanc banco,
            int indicadorOperacaoTransporteAltoDesempenho
            )
        {
            Nome = nome;
            Cpf = cpf;
            Cnpj = cnpj;
            IdEstrangeiro = idestrangeiro;
            _valorContrato = valorcontrato;
            IndicadorPagamento = indicadorpagamento;
            Componentes = componentes;
            Parcelas = parcelas;
            Banco = banco;
            IndicadorOperacaoTransporteAltoDesempenhoCodigo = indicadorOperacaoTransporteAltoDesempenho;
        }


        [XmlElement(ElementName = "xNome")]
        public string Nome { get; set; }
        [XmlElement(ElementName = "CPF")]
        public string Cpf { get; set; }
        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }
        [XmlElement(ElementName = "idEstrangeiro")]
        public string IdEstrangeiro { get; set; }
        [XmlElement(ElementName = "Comp")]
        public List<Comp> Componentes { get; set; }
        [XmlElement(ElementName = "vContrato")]
        public string ValorContrato
        {
            // Written with two decimals in invariant format, so 1500 becomes "1500.00"; reading
            // accepts only digits and a decimal point.
            get => _valorContrato.ToString("F2", CultureInfo.InvariantCulture);
            set => _valorContrato = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }
        [XmlIgnore]
        public int IndicadorOperacaoTransporteAltoDesempenhoCodigo { get; set; }
        [XmlElement(ElementName = "indAltoDesemp")]
        public string IndicadorOperacaoTransporteAltoDesempenho
        {
            // A code of 0 returns null so indAltoDesemp is left out of the XML, and 1 is written
            // as "1"; on read, a null string converts to 0.
            get => IndicadorOperacaoTransporteAltoDesempenhoCodigo == 0 ? null : IndicadorOperacaoTransporteAltoDesempenhoCodigo.ToString();
            set => IndicadorOperacaoTransporteAltoDesempenhoCodigo = Convert.ToInt32(value);
        }

        /// <summary>
        /// Serialized as a plain int, so it is always written, as 0 until ComAVista sets it.
        /// </summary>
        [XmlElement(ElementName = "indPag")]
        public int IndicadorPagamento { get; set; }
        [XmlElement(ElementName = "infPrazo")]
        public List<InfPrazo> Parcelas { get; set; }
        [XmlElement(ElementName = "infBanc")]
        public InfBanc Banco { get; set; }


        protected InfPag Build()
        {
            return new InfPag(
                Nome,
                Cpf,
                Cnpj,
                IdEstrangeiro,
                _valorContrato,
                IndicadorPagamento,
                Componentes,
                Parcelas,
                Banco,
                IndicadorOperacaoTransporteAltoDesempenhoCodigo
                );
        }

        public static InfPag Criar() => new InfPag();

        public InfPag ComNome(string nome) => new Func<InfPag>(() =>
        {
            Nome = HelperString.LimparEspacos(nome);
            return Build();
        })();

        public InfPag ComDocumento(string documento, bool estrangeiro) => new Func<InfPag>(() =>
        {
            // Only domestic documents pass through HelperString.RemoveCaracteresAlfanumerico
            // before the length test; foreign identifiers are stored exactly as given.
            documento = estrangeiro ? documento : HelperString.RemoveCaracteresAlfanumerico(documento);
            if (estrangeiro)
            {
                IdEstrangeiro = documento;
            }
            else
            {
                // Eleven characters after that step select Cpf and any other length selects Cnpj;
                // a second call with a different length keeps the field set by the first call.
                if (documento.Length == 11)
                {
                    Cpf = documento;
                }
                else
                {
                    Cnpj = documento;
                }
            }

            return Build();
        })();

        public InfPag ComValorContrato(decimal valorcontrato) => new Func<InfPag>(() =>
        {
            _valorContrato = valorcontrato;
            return Build();
        })();

        public InfPag ComAVista(bool avista) => new Func<InfPag>(() =>
        {
            // Paying at once maps to 0 and paying later maps to 1.
            IndicadorPagamento = avista ? 0 : 1;
            return Build();
        })();

        public InfPag ComIndicadorOperacaoTransporteAltoDesempenho(bool indicadorOperacaoTransporteAltoDesempenho) => new Func<InfPag>(() =>
        {
            // true gives 1, while false gives 0, which the getter above turns into null so
            // indAltoDesemp is dropped from the XML.
            IndicadorOperacaoTransporteAltoDesempenhoCodigo = indicadorOperacaoTransporteAltoDesempenho ? 1 : 0;
            return Build();
        })();

        public InfPag ComComponentes(List<Comp> componentes) => new Func<InfPag>(() =>
        {
            Componentes = componentes;
            return Build();
        })();

        public InfPag ComParcelas(List<InfPrazo> parcelas) => new Func<InfPag>(() =>
        {
            Parcelas = parcelas;
            return Build();
        })();

        public InfPag ComBanco(InfBanc banco) => new Func<InfPag>(() =>
        {
            Banco = banco;
            return Build();
        })();
    } //InfPag
}
