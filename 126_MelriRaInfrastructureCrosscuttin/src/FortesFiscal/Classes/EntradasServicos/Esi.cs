/*
 * Holds the fields of one ESI record and renders them as a single text line through Formatos.
 * Callers start from Criar, which gives an instance with every field at its default, and chain
 * Com* methods; each one assigns to the instance it is called on and then returns a fresh copy
 * made by Build. ObterLinha joins the record type and the formatted fields in a fixed order.
 * Especie is not stored: it is worked out on each read from the model, series, municipality and
 * whether an electronic key is present. The child records Ies, Ove, Fes and Pes are held here but
 * are not part of this line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos
{
    /// <summary>
    /// Both constructors are private, so instances come only from Criar and the Com* methods.
    /// </summary>
    public class Esi : IRegistro
    {
        #region Construtores

        /// <summary>
        /// Copy constructor used by Build; it takes every stored value, including the private model
        /// and municipality fields. A field added to the class must be added both here and in
        /// Build, or the copies returned by the Com* methods will lose it.
        /// </summary>
        private Esi(string estabelecimento, int participante, DateTime dataemissao, bool nf, bool formulariocontinuo,
            int numero, decimal valorbruto, DateTime dataretencao, string servico, decimal cofinsretidofonte,
            decimal pisretidofonte, decimal cslretidofonte, decimal irrfretidofonte, decimal inssretidofonte, string serie,
            string observacao, string chaveeletronica, decimal basecalculocofinspisnaocumulativo, decimal valordescontos,
            decimal valordeducoes, decimal valortotal, string codigocontabil, string modelo, int municipioEmpresa, string fatura, IEnumerable<Ies> ies, IEnumerable<Ove> ove, Fes fes, IEnumerable<Pes> pes)
        {
            Estabelecimento = estabelecimento;
            Participante = participante;
            DataEmissao = dataemissao;
            Nf = nf;
            FormularioContinuo = formulariocontinuo;
            Numero = numero;
            ValorBruto = valorbruto;
            DataRetencao = dataretencao;
            Servico = servico;
            CofinsRetidoFonte = cofinsretidofonte;
            PisRetidoFonte = pisretidofonte;
            CslRetidoFonte = cslretidofonte;
            IrrfRetidoFonte = irrfretidofonte;
            InssRetidoFonte = inssretidofonte;
            Serie = serie;
            Observacao = observacao;
            ChaveEletronica = chaveeletronica;
            BaseCalculoCofinsPisNaoCumulativo = basecalculocofinspisnaocumulativo;
            ValorDescontos = valordescontos;
            ValorDeducoes = valordeducoes;
            ValorTotal = valortotal;
            CodigoContabil = codigocontabil;
            _modelo = modelo;
            _municipioEmpresa = municipioEmpresa;
            Fatura = fatura;
		    Ies = ies;
		    Ove = ove;
		    Fes = fes;
		    Pes = pes;
        }

        /// <summary>
        /// Used by Criar: strings and collections start null, numbers at zero and dates at
        /// DateTime.MinValue until the matching Com* method sets them.
        /// </summary>
        private Esi()
        {
        }

        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// Fixed record identifier, written first on every line.
        /// </summary>
        public string Tipo
        {
            get { return "ESI"; }
        }

        public string Estabelecimento { get; protected set; }
        public int Participante { get; protected set; }
        public DateTime DataEmissao { get; protected set; }
        public bool Nf { get; protected set; }

        /// <summary>
        /// _modelo and _municipioEmpresa are never written to the line themselves; they only feed
        /// the Especie lookup.
        /// </summary>
        private string _modelo;
        private int _municipioEmpresa;
        /// <summary>
        /// Computed on every read, so it reflects the latest model, Serie, municipality and
        /// ChaveEletronica, whatever order the Com* methods were called in.
        /// </summary>
        public string Especie
        {
            get
            {
                // The last argument is true for any non-empty key; a null or empty ChaveEletronica
                // passes false.
                return HelperEspecies.ObterEspecieIss(_modelo, Serie, _municipioEmpresa, !string.IsNullOrEmpty(ChaveEletronica));
            }
        }

        public bool FormularioContinuo { get; protected set; }
        public int Numero { get; protected set; }
        public decimal ValorBruto { get; protected set; }
        public DateTime DataRetencao { get; protected set; }
        public string Servico { get; protected set; }
        public decimal CofinsRetidoFonte { get; protected set; }
        public decimal PisRetidoFonte { get; protected set; }
        public decimal CslRetidoFonte { get; protected set; }
        public decimal IrrfRetidoFonte { get; protected set; }
        public decimal InssRetidoFonte { get; protected set; }
        public string Serie { get; protected set; }
        public string Fatura { get; protected set; }
        public string Observacao { get; protected set; }
        public string ChaveEletronica { get; protected set; }
        public decimal BaseCalculoCofinsPisNaoCumulativo { get; protected set; }
        public decimal ValorDescontos { get; protected set; }
        public decimal ValorDeducoes { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        public string CodigoContabil { get; protected set; }
        /// <summary>
        /// Constant, so every ESI line writes 0 here and an empty Cno, whatever else the caller
        /// sets.
        /// </summary>
        public string PrestadorServicosObraConstrucaoCivil
        {
            get { return "0"; }
        }

        public string Cno
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Child records carried with this one; ObterLinha ignores them, and Ies and Fes render
        /// through their own ObterLinha.
        /// </summary>
        public IEnumerable<Ies> Ies { get; protected set; }
        public IEnumerable<Ove> Ove { get; protected set; }
        public Fes Fes { get; protected set; }
        public IEnumerable<Pes> Pes { get; protected set; }

        #endregion Propriedades

        #region Metodos (publicos)

        /// <summary>
        /// The line is the terms below, joined in this exact order; any delimiting or padding comes
        /// from Formatos. Moving a term or changing a width shifts every later field. Alphanumeric
        /// fields get explicit widths, such as 15 for Estabelecimento and CodigoContabil, 6 for
        /// Serie and 44 for ChaveEletronica, and every decimal is passed 2.
        /// </summary>
        public string ObterLinha()
        {
            var result =
                Tipo +
                Formatos.FormatarAlfanumerico(Estabelecimento, 15) +
                Formatos.FormatarInteiro(Participante) +
                Formatos.FormatarData(DataEmissao) +
                Formatos.FormatarBoleano(Nf) +
                Formatos.FormatarAlfanumerico(Especie, 2) +
                Formatos.FormatarBoleano(FormularioContinuo) +
                Formatos.FormatarInteiro(Numero) +
                Formatos.FormatarNumerico(ValorBruto, 2) +
                Formatos.FormatarData(DataRetencao) +
                Formatos.FormatarAlfanumerico(Servico, 2) +
                Formatos.FormatarNumerico(CofinsRetidoFonte, 2) +
                Formatos.FormatarNumerico(PisRetidoFonte, 2) +
                Formatos.FormatarNumerico(CslRetidoFonte, 2) +
                Formatos.FormatarNumerico(IrrfRetidoFonte, 2) +
                Formatos.FormatarNumerico(InssRetidoFonte, 2) +
                Formatos.FormatarAlfanumerico(Serie, 6) +
                Formatos.FormatarAlfanumerico(Fatura, 1) +
                Formatos.FormatarAlfanumerico(Observacao, 0) +
                Formatos.FormatarAlfanumerico(ChaveEletronica, 44) +
                Formatos.FormatarNumerico(BaseCalculoCofinsPisNaoCumulativo, 2) +
                Formatos.FormatarNumerico(ValorDescontos, 2) +
                Formatos.FormatarNumerico(ValorDeducoes, 2) +
                Formatos.FormatarNumerico(ValorTotal, 2) +
                Formatos.FormatarAlfanumerico(CodigoContabil, 15) +
                Formatos.FormatarAlfanumerico(PrestadorServicosObraConstrucaoCivil, 1) +
                Formatos.FormatarAlfanumerico(Cno, 20);

            return result;
        }

        /// <summary>
        /// Copies every current value, including the private fields, into a new instance.
        /// Collection and Fes references are passed along as they are, so the copy and the original
        /// share the same child objects.
        /// </summary>
        protected Esi Build()
        {
            return new Esi(Estabelecimento, Participante, DataEmissao, Nf, FormularioContinuo, Numero, ValorBruto,
                DataRetencao, Servico, CofinsRetidoFonte, PisRetidoFonte, CslRetidoFonte, IrrfRetidoFonte, InssRetidoFonte,
                Serie, Observacao, ChaveEletronica, BaseCalculoCofinsPisNaoCumulativo, ValorDescontos, ValorDeducoes,
                ValorTotal, CodigoContabil, _modelo, _municipioEmpresa, Fatura, Ies, Ove, Fes, Pes);
        }

        #endregion Metodos (publicos)

        #region Metodos (estaticos)

        /// <summary>
        /// Entry point of the chain; returns an empty record.
        /// </summary>
        public static Esi Criar()
        {
            return new Esi();
        }

        /// <summary>
        /// Pattern shared by every Com* method: the value is first written to this instance and
        /// Build then returns a copy, so the receiver keeps the new value too. After var a =
        /// Esi.Criar(); var b = a.ComEstabelecimento("01"); both a.Estabelecimento and
        /// b.Estabelecimento are "01".
        /// </summary>
        public Esi ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Esi ComParticipante(int participante)
        {
            Participante = participante;
            return Build();
        }

        public Esi ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }

        public Esi ComNf(bool nf)
        {
            Nf = nf;
            return Build();
        }

        public Esi ComFormularioContinuo(bool formulariocontinuo)
        {
            FormularioContinuo = formulariocontinuo;
            return Build();
        }

        public Esi ComNumero(int numero)
        {
            Numero = numero;
            return Build();
        }

        /// <summary>
        /// ValorBruto, ValorDescontos, ValorDeducoes and ValorTotal are stored independently; no
        /// total is calculated or checked here.
        /// </summary>
        public Esi ComValorBruto(decimal valorbruto)
        {
            ValorBruto = valorbruto;
            return Build();
        }

        public Esi ComDataRetencao(DateTime dataretencao)
        {
            DataRetencao = dataretencao;
            return Build();
        }

        public Esi ComServico(string servico)
        {
            Servico = servico;
            return Build();
        }

        public Esi ComCofinsRetidoFonte(decimal cofinsretidofonte)
        {
            CofinsRetidoFonte = cofinsretidofonte;
            return Build();
        }

        public Esi ComPisRetidoFonte(decimal pisretidofonte)
        {
            PisRetidoFonte = pisretidofonte;
            return Build();
        }

        public Esi ComCslRetidoFonte(decimal cslretidofonte)
        {
            CslRetidoFonte = cslretidofonte;
            return Build();
        }

        public Esi ComIrrfRetidoFonte(decimal irrfretidofonte)
        {
            IrrfRetidoFonte = irrfretidofonte;
            return Build();
        }

        public Esi ComInssRetidoFonte(decimal inssretidofonte)
        {
            InssRetidoFonte = inssretidofonte;
            return Build();
        }

        /// <summary>
        /// Serie is both written to the line with width 6 and read by the Especie lookup.
        /// </summary>
        public Esi ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        public Esi ComObservacao(string observacao)
        {
            Observacao = observacao;
            return Build();
        }

        /// <summary>
        /// Besides its own field, the key decides the last argument of the Especie lookup; setting
        /// null or an empty string turns it to false.
        /// </summary>
        public Esi ComChaveEletronica(string chaveeletronica)
        {
            ChaveEletronica = chaveeletronica;
            return Build();
        }

        public Esi ComBaseCalculoCofinsPisNaoCumulativo(decimal basecalculocofinspisnaocumulativo)
        {
            BaseCalculoCofinsPisNaoCumulativo = basecalculocofinspisnaocumulativo;
            return Build();
        }

        public Esi ComValorDescontos(decimal valordescontos)
        {
            ValorDescontos = valordescontos;
            return Build();
        }

        public Esi ComValorDeducoes(decimal valordeducoes)
        {
            ValorDeducoes = valordeducoes;
            return Build();
        }

        public Esi ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        public Esi ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;
            return Build();
        }

        /// <summary>
        /// Only affects the Especie derived on read; nothing else reads the model.
        /// </summary>
        public Esi ComModelo(string modelo)
        {
            _modelo = modelo;
            return Build();
        }

        /// <summary>
        /// Also read only by Especie.
        /// </summary>
        public Esi ComMunicipioEmpresa(int municipioEmpresa)
        {
            _municipioEmpresa = municipioEmpresa;
            return Build();
        }

        /// <summary>
        /// Stores the description HelperEnum returns for the enum rather than the enum value
        /// itself; ObterLinha then formats that text with width 1.
        /// </summary>
        public Esi ComFatura(TipoFatura tipoFatura)
        {
            Fatura = HelperEnum.RetornarDescricao(tipoFatura);
            return Build();
        }

        /// <summary>
        /// Keeps the given sequence as is; a lazily evaluated sequence is not materialised here, so
        /// it is enumerated again each time a caller iterates Ies.
        /// </summary>
        public Esi ComIes(IEnumerable<Ies> ies)
        {
            Ies = ies;
            return Build();
        }

        public Esi ComOve(IEnumerable<Ove> ove)
        {
            Ove = ove;
            return Build();
        }

        /// <summary>
        /// Fes is a single record, unlike the other three children, which are sequences.
        /// </summary>
        public Esi ComFes(Fes fes)
        {
            Fes = fes;
            return Build();
        }

        public Esi ComPes(IEnumerable<Pes> pes)
        {
            Pes = pes;
            return Build();
        }

        #endregion Metodos (estaticos)
    }
}
