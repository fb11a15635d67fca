/*
 * Models a record tagged "CFC" whose ObterLinha writes its scalar values into one text line
 * through the Formatos helpers, while also carrying sequences of child records (Ccf, Pcf, Icf,
 * Scf, Prc, Ovf, Fcf, Prp) that ObterLinha itself does not write. An instance starts empty from
 * Criar and is filled by chained ComX calls. Each ComX call assigns its value on the instance it
 * is called on, then Build returns a new Cfc holding every current value, so the chain goes on
 * with that copy. Any value never set keeps its type default: null strings and sequences, zero
 * numbers, false, and DateTime.MinValue for Data.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Exposes Tipo and ObterLinha, the same pair of members that Fcf, Icf and Ovf expose as
    /// IRegistro records. All other properties have protected setters, so outside code can change
    /// state only through the ComX methods.
    /// </summary>
    public class Cfc : IRegistro
    {
        /// <summary>
        /// Kept as an integer and exposed only as padded text through Numero. ComNumero, the full
        /// constructor and Build are the only places that write or copy it.
        /// </summary>
        private Int32 _numero;

        /// <summary>
        /// Being private, it leaves Criar as the only way for outside code to get an empty
        /// instance, with every field at its default.
        /// </summary>
        private Cfc()
        {
        }

        /// <summary>
        /// Only Build calls this constructor. Its parameter order must match Build's argument list
        /// exactly: many neighbouring parameters share a type (Int32, Decimal, String), so swapping
        /// two of them still compiles but puts values into the wrong fields and the wrong positions
        /// of the line.
        /// </summary>
        private Cfc(
            String estabelecimento, DateTime data, Int32 numero, Int32 cooreducao, Int32 cooinicial, Int32 coofinal,
            Int32 contadorreducao, Int32 numerocro, Decimal vendabruta, Decimal totalizacaogeral, Decimal cancelamentos,
            Decimal descontos, Decimal substituicao, Decimal isentas, Decimal naoincidencia, Decimal servicosiss,
            Boolean maparesumoecf, String aidfmre, String seriemre, String subseriemre, String numeromre, String servico,
            Decimal receitatributavelcofins, Decimal receitatributavelpis, Decimal receitatributavelcsl1,
            Decimal receitatributavelcsl2, Decimal receitatributavelirpj1, Decimal receitatributavelirpj2,
            Decimal receitatributavelirpj3, Decimal receitatributavelirpj4,
            String observacao, String fatura, Decimal acrescimo, String codigoindicadorcontribuicaoprevidenciaria,
            IEnumerable<Ccf> ccf, IEnumerable<Pcf> pcf, IEnumerable<Icf> icf,
            IEnumerable<Scf> scf, IEnumerable<Prc> prc, IEnumerable<Ovf> ovf,
            IEnumerable<Fcf> fcf, IEnumerable<Prp> prp)
        {
            Estabelecimento = estabelecimento;
            Data = data;
            _numero = numero;
            CooReducao = cooreducao;
            CooInicial = cooinicial;
            CooFinal = coofinal;
            ContadorReducao = contadorreducao;
            NumeroCro = numerocro;
            VendaBruta = vendabruta;
            TotalizacaoGeral = totalizacaogeral;
            Cancelamentos = cancelamentos;
            Descontos = descontos;
            Substituicao = substituicao;
            Isentas = isentas;
            NaoIncidencia = naoincidencia;
            ServicosIss = servicosiss;
            MapaResumoEcf = maparesumoecf;
            AidfMre = aidfmre;
            SerieMre = seriemre;
            SubserieMre = subseriemre;
            NumeroMre = numeromre;
            Servico = servico;
            ReceitaTributavelCofins = receitatributavelcofins;
            ReceitaTributavelPis = receitatributavelpis;
            ReceitaTributavelCsl1 = receitatributavelcsl1;
            ReceitaTributavelCsl2 = receitatributavelcsl2;
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            Observacao = observacao;
            Fatura = fatura;
            Acrescimo = acrescimo;
            CodigoIndicadorContribuicaoPrevidenciaria = codigoindicadorcontribuicaoprevidenciaria;
            // The sequences are stored by reference and are not enumerated here. A Cfc made by
            // Build therefore shares the same collection objects as the instance it was built
            // from, and a lazy query passed in stays unevaluated.
            Ccf = ccf;
            Pcf = pcf;
            Icf = icf;
            Scf = scf;
            Prc = prc;
            Ovf = ovf;
            Fcf = fcf;
            Prp = prp;
        }

        #region Campos

        /// <summary>
        /// Fixed tag written first on every line, so the line can be recognised as this record
        /// type.
        /// </summary>
        public String Tipo { get { return "CFC"; } }
        public String Estabelecimento { get; protected set; }
        public DateTime Data { get; protected set; }
        /// <summary>
        /// Zero-pads the stored integer to at least three digits. For example 7 gives "007", 42
        /// gives "042", and 1234 gives "1234", since the format does not cut longer values. A
        /// negative value keeps its sign, so -5 gives "-005".
        /// </summary>
        public String Numero { get { return _numero.ToString("000"); } }
        public Int32 CooReducao { get; protected set; }
        public Int32 CooInicial { get; protected set; }
        public Int32 CooFinal { get; protected set; }
        public Int32 ContadorReducao { get; protected set; }
        public Int32 NumeroCro { get; protected set; }
        public Decimal VendaBruta { get; protected set; }
        public Decimal TotalizacaoGeral { get; protected set; }
        public Decimal Cancelamentos { get; protected set; }
        public Decimal Descontos { get; protected set; }
        public Decimal Substituicao { get; protected set; }
        public Decimal Isentas { get; protected set; }
        public Decimal NaoIncidencia { get; protected set; }
        public Decimal ServicosIss { get; protected set; }
        public Boolean MapaResumoEcf { get; protected set; }
        public String AidfMre { get; protected set; }
        public String SerieMre { get; protected set; }
        public String SubserieMre { get; protected set; }
        public String NumeroMre { get; protected set; }
        public String Servico { get; protected set; }
        public Decimal ReceitaTributavelCofins { get; protected set; }
        public Decimal ReceitaTributavelPis { get; protected set; }
        public Decimal ReceitaTributavelCsl1 { get; protected set; }
        public Decimal ReceitaTributavelCsl2 { get; protected set; }
        public Decimal ReceitaTributavelIrpj1 { get; protected set; }
        public Decimal ReceitaTributavelIrpj2 { get; protected set; }
        public Decimal ReceitaTributavelIrpj3 { get; protected set; }
        public Decimal ReceitaTributavelIrpj4 { get; protected set; }
        public String Observacao { get; protected set; }
        public String Fatura { get; protected set; }
        public Decimal Acrescimo { get; protected set; }
        /// <summary>
        /// Returns Estabelecimento again, so the same establishment value appears twice in the
        /// line: near the start and again near the end. Setting Estabelecimento changes both
        /// places.
        /// </summary>
        public String EstabelecimentoEquipamento { get { return Estabelecimento; } }
        public String CodigoIndicadorContribuicaoPrevidenciaria { get; protected set; }
        /// <summary>
        /// The eight child sequences below travel with the record but are not part of ObterLinha's
        /// output. Writing them is left to the code that consumes this object.
        /// </summary>
        public IEnumerable<Ccf> Ccf { get; protected set; }
        public IEnumerable<Pcf> Pcf { get; protected set; }
        public IEnumerable<Icf> Icf { get; protected set; }
        public IEnumerable<Scf> Scf { get; protected set; }
        public IEnumerable<Prc> Prc { get; protected set; }
        public IEnumerable<Ovf> Ovf { get; protected set; }
        public IEnumerable<Fcf> Fcf { get; protected set; }
        public IEnumerable<Prp> Prp { get; protected set; }
        #endregion

        #region Metodos
        /// <summary>
        /// Builds the line by joining the terms in the order listed, so that order is the field
        /// layout. Adding, removing or moving a term shifts every field after it. This method adds
        /// no separators, so spacing and padding come only from the Formatos calls. Every decimal
        /// goes through FormatarNumerico with 2, counters through FormatarInteiro, and the boolean
        /// through FormatarBoleano. Observacao is the only text field passed with 0 as the second
        /// argument, unlike the other text fields.
        /// </summary>
        public String ObterLinha()
        {
            return String.Empty
                       + Tipo
                       + Formatos.FormatarAlfanumerico(Estabelecimento, 4)
                       + Formatos.FormatarData(Data)
                       + Formatos.FormatarAlfanumerico(Numero, 3)
                       + Formatos.FormatarInteiro(CooReducao)
                       + Formatos.FormatarInteiro(CooInicial)
                       + Formatos.FormatarInteiro(CooFinal)
                       + Formatos.FormatarInteiro(ContadorReducao)
                       + Formatos.FormatarInteiro(NumeroCro)
                       + Formatos.FormatarNumerico(VendaBruta, 2)
                       + Formatos.FormatarNumerico(TotalizacaoGeral, 2)
                       + Formatos.FormatarNumerico(Cancelamentos, 2)
                       + Formatos.FormatarNumerico(Descontos, 2)
                       + Formatos.FormatarNumerico(Substituicao, 2)
                       + Formatos.FormatarNumerico(Isentas, 2)
                       + Formatos.FormatarNumerico(NaoIncidencia, 2)
                       + Formatos.FormatarNumerico(ServicosIss, 2)
                       + Formatos.FormatarBoleano(MapaResumoEcf)
                       + Formatos.FormatarAlfanumerico(AidfMre, 25)
                       + Formatos.FormatarAlfanumerico(SerieMre, 3)
                       + Formatos.FormatarAlfanumerico(SubserieMre, 3)
                       + Formatos.FormatarAlfanumerico(NumeroMre, 6)
                       + Formatos.FormatarAlfanumerico(Servico, 2)
                       + Formatos.FormatarNumerico(ReceitaTributavelCofins, 2)
                       + Formatos.FormatarNumerico(ReceitaTributavelPis, 2)
                       + Formatos.FormatarNumerico(ReceitaTributavelCsl1, 2)
                       + Formatos.FormatarNumerico(ReceitaTributavelCsl2, 2)
                       + Formatos.FormatarNumerico(ReceitaTributavelIrpj1, 2)
                       + Formatos.FormatarNumerico(ReceitaTributavelIrpj2, 2)
                       + Formatos.FormatarNumerico(ReceitaTributavelIrpj3, 2)
                       + Formatos.FormatarNumerico(ReceitaTributavelIrpj4, 2)
                       + Formatos.FormatarAlfanumerico(Observacao, 0)
                       + Formatos.FormatarAlfanumerico(Fatura, 1)
                       + Formatos.FormatarNumerico(Acrescimo, 2)
                       + Formatos.FormatarAlfanumerico(EstabelecimentoEquipamento, 4)
                       + Formatos.FormatarAlfanumerico(CodigoIndicadorContribuicaoPrevidenciaria, 8);
        }

        /// <summary>
        /// Copies every field, including the private _numero, into a new instance through the
        /// private constructor. Scalars are copied by value and sequences by reference. Any new
        /// field must be added here and to the constructor in the same position, or a ComX chain
        /// silently drops it.
        /// </summary>
        protected Cfc Build()
        {
            return new Cfc(Estabelecimento, Data, _numero, CooReducao, CooInicial, CooFinal, ContadorReducao,
                           NumeroCro, VendaBruta, TotalizacaoGeral, Cancelamentos, Descontos, Substituicao, Isentas,
                           NaoIncidencia, ServicosIss, MapaResumoEcf, AidfMre, SerieMre, SubserieMre, NumeroMre,
                           Servico, ReceitaTributavelCofins, ReceitaTributavelPis, ReceitaTributavelCsl1,
                           ReceitaTributavelCsl2, ReceitaTributavelIrpj1, ReceitaTributavelIrpj2, ReceitaTributavelIrpj3,
                           ReceitaTributavelIrpj4, Observacao, Fatura, Acrescimo, CodigoIndicadorContribuicaoPrevidenciaria,
                           Ccf, Pcf, Icf, Scf, Prc, Ovf, Fcf, Prp);
        }

        /// <summary>
        /// Starting point of a ComX chain. The returned instance is empty until values are set.
        /// </summary>
        public static Cfc Criar()
        {
            return new Cfc();
        }

        /// <summary>
        /// Because EstabelecimentoEquipamento reads this same property, this call sets both
        /// establishment positions in the line.
        /// </summary>
        public Cfc ComEstabelecimento(String estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        /// <summary>
        /// Data is written by Formatos.FormatarData. If this call is skipped, Data keeps
        /// DateTime.MinValue.
        /// </summary>
        public Cfc ComData(DateTime data)
        {
            Data = data;
            return Build();
        }

        /// <summary>
        /// Stores the raw integer. Padding happens only when Numero is read, so the value can be
        /// changed later without any reformatting.
        /// </summary>
        public Cfc ComNumero(Int32 numero)
        {
            _numero = numero;
            return Build();
        }

        public Cfc ComCooReducao(Int32 cooreducao)
        {
            CooReducao = cooreducao;
            return Build();
        }

        public Cfc ComCooInicial(Int32 cooinicial)
        {
            CooInicial = cooinicial;
            return Build();
        }

        public Cfc ComCooFinal(Int32 coofinal)
        {
            CooFinal = coofinal;
            return Build();
        }

        public Cfc ComContadorReducao(Int32 contadorreducao)
        {
            ContadorReducao = contadorreducao;
            return Build();
        }

        public Cfc ComNumeroCro(Int32 numerocro)
        {
            NumeroCro = numerocro;
            return Build();
        }

        /// <summary>
        /// Like the other decimal setters, this stores the value unrounded. Rounding or scaling, if
        /// any, is left to FormatarNumerico when ObterLinha runs.
        /// </summary>
        public Cfc ComVendaBruta(Decimal vendabruta)
        {
            VendaBruta = vendabruta;
            return Build();
        }

        public Cfc ComTotalizacaoGeral(Decimal totalizacaogeral)
        {
            TotalizacaoGeral = totalizacaogeral;
            return Build();
        }

        public Cfc ComCancelamentos(Decimal cancelamentos)
        {
            Cancelamentos = cancelamentos;
            return Build();
        }

        public Cfc ComDescontos(Decimal descontos)
        {
            Descontos = descontos;
            return Build();
        }

        public Cfc ComSubstituicao(Decimal substituicao)
        {
            Substituicao = substituicao;
            return Build();
        }

        public Cfc ComIsentas(Decimal isentas)
        {
            Isentas = isentas;
            return Build();
        }

        public Cfc ComNaoIncidencia(Decimal naoincidencia)
        {
            NaoIncidencia = naoincidencia;
            return Build();
        }

        public Cfc ComServicosIss(Decimal servicosiss)
        {
            ServicosIss = servicosiss;
            return Build();
        }

        /// <summary>
        /// Stored as a boolean and turned into text only by Formatos.FormatarBoleano inside
        /// ObterLinha.
        /// </summary>
        public Cfc ComMapaResumoEcf(Boolean maparesumoecf)
        {
            MapaResumoEcf = maparesumoecf;
            return Build();
        }

        /// <summary>
        /// The four MRE text setters store strings exactly as given, null included. Each one is
        /// later passed to FormatarAlfanumerico with its own second argument (25, 3, 3 and 6).
        /// </summary>
        public Cfc ComAidfMre(String aidfmre)
        {
            AidfMre = aidfmre;
            return Build();
        }

        public Cfc ComSerieMre(String seriemre)
        {
            SerieMre = seriemre;
            return Build();
        }

        public Cfc ComSubserieMre(String subseriemre)
        {
            SubserieMre = subseriemre;
            return Build();
        }

        public Cfc ComNumeroMre(String numeromre)
        {
            NumeroMre = numeromre;
            return Build();
        }

        public Cfc ComServico(String servico)
        {
            Servico = servico;
            return Build();
        }

        public Cfc ComReceitaTributavelCofins(Decimal receitatributavelcofins)
        {
            ReceitaTributavelCofins = receitatributavelcofins;
            return Build();
        }

        public Cfc ComReceitaTributavelPis(Decimal receitatributavelpis)
        {
            ReceitaTributavelPis = receitatributavelpis;
            return Build();
        }

        public Cfc ComReceitaTributavelCsl1(Decimal receitatributavelcsl1)
        {
            ReceitaTributavelCsl1 = receitatributavelcsl1;
            return Build();
        }

        public Cfc ComReceitaTributavelCsl2(Decimal receitatributavelcsl2)
        {
            ReceitaTributavelCsl2 = receitatributavelcsl2;
            return Build();
        }

        public Cfc ComReceitaTributavelIrpj1(Decimal receitatributavelirpj1)
        {
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            return Build();
        }

        public Cfc ComReceitaTributavelIrpj2(Decimal receitatributavelirpj2)
        {
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            return Build();
        }

        public Cfc ComReceitaTributavelIrpj3(Decimal receitatributavelirpj3)
        {
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            return Build();
        }

        public Cfc ComReceitaTributavelIrpj4(Decimal receitatributavelirpj4)
        {
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            return Build();
        }

        /// <summary>
        /// This is the one text field that ObterLinha passes to FormatarAlfanumerico with 0 as the
        /// second argument.
        /// </summary>
        public Cfc ComObservacao(String observacao)
        {
            Observacao = observacao;
            return Build();
        }

        /// <summary>
        /// Takes a TipoFatura value but stores the string that HelperEnum.RetornarDescricao returns
        /// for it. Build and the constructor then carry only that string, so the enum itself is not
        /// kept.
        /// </summary>
        public Cfc ComFatura(TipoFatura fatura)
        {
            Fatura = HelperEnum.RetornarDescricao(fatura);
            return Build();
        }

        public Cfc ComAcrescimo(Decimal acrescimo)
        {
            Acrescimo = acrescimo;
            return Build();
        }

        /// <summary>
        /// This is the last term of the line, passed to FormatarAlfanumerico with 8.
        /// </summary>
        public Cfc ComCodigoIndicadorContribuicaoPrevidenciaria(String codigoindicadorcontribuicaoprevidenciaria)
        {
            CodigoIndicadorContribuicaoPrevidenciaria = codigoindicadorcontribuicaoprevidenciaria;
            return Build();
        }

        /// <summary>
        /// Each sequence setter replaces the whole reference and does not merge with earlier items.
        /// Calling ComCcf twice keeps only the second sequence.
        /// </summary>
        public Cfc ComCcf(IEnumerable<Ccf> ccf)
        {
            Ccf = ccf;
            return Build();
        }

        public Cfc ComPcf(IEnumerable<Pcf> pcf)
        {
            Pcf = pcf;
            return Build();
        }

        public Cfc ComIcf(IEnumerable<Icf> icf)
        {
            Icf = icf;
            return Build();
        }

        public Cfc ComScf(IEnumerable<Scf> scf)
        {
            Scf = scf;
            return Build();
        }

        public Cfc ComPrc(IEnumerable<Prc> prc)
        {
            Prc = prc;
            return Build();
        }

        public Cfc ComOvf(IEnumerable<Ovf> ovf)
        {
            Ovf = ovf;
            return Build();
        }

        public Cfc ComFcf(IEnumerable<Fcf> fcf)
        {
            Fcf = fcf;
            return Build();
        }

        public Cfc ComPrp(IEnumerable<Prp> prp)
        {
            Prp = prp;
            return Build();
        }
        #endregion
    }
}
