namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.MovimentosDiariosCombustivel
{
    /// <summary>
    /// REGISTRO TIPO VDT – VENDAS DIÁRIAS TOTALIZADORAS POR BOMBA.
    /// A cada troca de CNPJ ou de Código Interno da bomba, o registro TIPO VDE deve ser regerado sendo obrigatória a existência de pelo menos 1 (uma) linha com este registro.
    /// </summary>
    public class Vdt : Interfaces.IRegistro
    {
        /// <summary>
        /// Parameterless constructor used only by Criar; every field starts at its default (null
        /// strings, zero decimals) until a Com method sets it.
        /// </summary>
        private Vdt() { }

        /// <summary>
        /// Copy constructor used by Build; it takes every field so a returned instance carries all
        /// values set so far.
        /// </summary>
        private Vdt(string codigobomba, string codigobico, string numerointervencao, string motivointervencao, string cnpjempresaintervencao, string nomeinterventor, string cpfinterventor, decimal leiturainicial, decimal leiturafinal,        decimal afericaobomba,        decimal vendasbico)
        {
            CodigoBomba = codigobomba;
            CodigoBico = codigobico;
            NumeroIntervencao = numerointervencao;
            MotivoIntervencao = motivointervencao;
            CnpjEmpresaIntervencao = cnpjempresaintervencao;
            NomeInterventor = nomeinterventor;
            CpfInterventor = cpfinterventor;
            LeituraInicial = leiturainicial;
            LeituraFinal = leiturafinal;
            AfericaoBomba = afericaobomba;
            VendasBico = vendasbico;
        }

        /// <summary>
        /// Record identifier written first on the line; the reader tells record types apart by
        /// these three characters.
        /// </summary>
        public string Tipo => "VDT";
        /// <summary>
        /// N(03)	Código de identificação interno da Bomba.
        /// </summary>
        public string CodigoBomba { get; protected set; }
        /// <summary>
        /// BOMBA – Código Estadual.
        /// </summary>
        public string CodigoBico { get; protected set; }
        /// <summary>
        /// N(30)	PERMISSÃO / INTERVENÇÃO - Informar ZEROS, caso não exista.
        /// </summary>
        public string NumeroIntervencao { get; protected set; }
        /// <summary>
        /// A(50)	Citar o motivo da Intervenção - Informar Brancos, caso não exista.
        /// </summary>
        public string MotivoIntervencao { get; protected set; }
        /// <summary>
        /// N(14)	Da Empresa que fez a Intervenção.
        /// </summary>
        public string CnpjEmpresaIntervencao { get; protected set; }
        /// <summary>
        /// A(30)	NOME DO RESPONSÁVEL PELA INTERVENÇÃO.
        /// </summary>
        public string NomeInterventor { get; protected set; }
        /// <summary>
        /// N(11)	CPF DO RESPONSÁVEL PELA INTERVENÇÃO.
        /// </summary>
        public string CpfInterventor { get; protected set; }
        /// <summary>
        /// N(13,2)	LEITURA INICIAL
        /// </summary>
        public decimal LeituraInicial { get; protected set; }
        /// <summary>
        /// N(13,2)	LEITURA FINAL
        /// </summary>
        public decimal LeituraFinal { get; protected set; }
        /// <summary>
        /// N(13,2)	QUANTIDADE AFERIDA NA BOMBA
        /// </summary>
        public decimal AfericaoBomba { get; protected set; }
        /// <summary>
        /// N(13,2)	VENDAS PELO BICO
        /// </summary>
        public decimal VendasBico { get; protected set; }


        /// <summary>
        /// The order of the concatenation sets each field's position on the fixed-width line, so
        /// fields must stay in layout order. Tipo plus the alphanumeric widths take
        /// 3+3+3+30+50+14+30+11 = 144 positions before the four readings. The numeric widths come
        /// from FormatarNumerico, which receives only the decimal count 2 and not the 13 of
        /// N(13,2).
        /// </summary>
        public string ObterLinha()
        {
            return
                $"{Tipo}" +
                $"{Formatos.FormatarAlfanumerico(CodigoBomba, 3)}" +
                $"{Formatos.FormatarAlfanumerico(CodigoBico, 3)}" +
                $"{Formatos.FormatarAlfanumerico(NumeroIntervencao, 30)}" +
                $"{Formatos.FormatarAlfanumerico(MotivoIntervencao, 50)}" +
                $"{Formatos.FormatarAlfanumerico(CnpjEmpresaIntervencao, 14)}" +
                $"{Formatos.FormatarAlfanumerico(NomeInterventor, 30)}" +
                $"{Formatos.FormatarAlfanumerico(CpfInterventor, 11)}" +
                $"{Formatos.FormatarNumerico(LeituraInicial, 2)}" +
                $"{Formatos.FormatarNumerico(LeituraFinal, 2)}" +
                $"{Formatos.FormatarNumerico(AfericaoBomba, 2)}" +
                $"{Formatos.FormatarNumerico(VendasBico, 2)}";
        }

        /// <summary>
        /// Copies the current state into a new instance. Each Com method writes the field on the
        /// instance it was called on and then returns this copy, so both objects hold the new
        /// value.
        /// </summary>
        protected Vdt Build() => new Vdt(CodigoBomba, CodigoBico, NumeroIntervencao, MotivoIntervencao, CnpjEmpresaIntervencao, NomeInterventor, CpfInterventor, LeituraInicial, LeituraFinal, AfericaoBomba, VendasBico);

        /// <summary>
        /// Entry point of the chained Com calls; fields not set stay at their defaults and are
        /// written that way by ObterLinha.
        /// </summary>
        public static Vdt Criar() => new Vdt();

        /// <summary>
        /// N(03)	Código de identificação interno da Bomba.
        /// </summary>
        public Vdt ComCodigoBomba(int codigobomba)
        {
            // The int is turned into text with width 3 here, before FormatarAlfanumerico applies
            // width 3 again on output.
            CodigoBomba = Helper.HelperInteger.ToStringLeftZero(codigobomba, 3);

            return Build();
        }
        /// <summary>
        /// BOMBA – Código Estadual.
        /// </summary>
        public Vdt ComCodigoBico(int codigobico)
        {
            // Same conversion as the pump code: width 3, applied here and again in ObterLinha.
            CodigoBico = Helper.HelperInteger.ToStringLeftZero(codigobico, 3);

            return Build();
        }
        /// <summary>
        /// N(30)	PERMISSÃO / INTERVENÇÃO - Informar ZEROS, caso não exista.
        /// </summary>
        public Vdt ComNumeroIntervencao(long numerointervencao)
        {
            // long.ToString gives only the digits, with a leading minus when negative; the
            // 30-position width is applied later by FormatarAlfanumerico. Passing 0 yields "0" as
            // the text.
            NumeroIntervencao = numerointervencao.ToString();

            return Build();
        }
        /// <summary>
        /// A(50)	Citar o motivo da Intervenção - Informar Brancos, caso não exista.
        /// </summary>
        public Vdt ComMotivoIntervencao(string motivointervencao)
        {
            // Stored as given; a null value is passed straight on to FormatarAlfanumerico with
            // width 50.
            MotivoIntervencao = motivointervencao;

            return Build();
        }
        /// <summary>
        /// N(14)	Da Empresa que fez a Intervenção.
        /// </summary>
        public Vdt ComCnpjEmpresaIntervencao(string cnpjempresaintervencao)
        {
            // Taken as text so the caller decides whether punctuation is stripped; only the
            // 14-position width is applied on output.
            CnpjEmpresaIntervencao = cnpjempresaintervencao;

            return Build();
        }
        /// <summary>
        /// A(30)	NOME DO RESPONSÁVEL PELA INTERVENÇÃO.
        /// </summary>
        public Vdt ComNomeInterventor(string nomeinterventor)
        {
            NomeInterventor = nomeinterventor;

            return Build();
        }
        /// <summary>
        /// N(11)	CPF DO RESPONSÁVEL PELA INTERVENÇÃO.
        /// </summary>
        public Vdt ComCpfInterventor(string cpfinterventor)
        {
            // Taken as text; only the 11-position width is applied on output.
            CpfInterventor = cpfinterventor;

            return Build();
        }
        /// <summary>
        /// N(13,2)	LEITURA INICIAL
        /// </summary>
        public Vdt ComLeituraInicial(decimal leiturainicial)
        {
            LeituraInicial = leiturainicial;

            return Build();
        }
        /// <summary>
        /// N(13,2)	LEITURA FINAL
        /// </summary>
        public Vdt ComLeituraFinal(decimal leiturafinal)
        {
            LeituraFinal = leiturafinal;

            return Build();
        }
        /// <summary>
        /// N(13,2)	QUANTIDADE AFERIDA NA BOMBA
        /// </summary>
        public Vdt ComAfericaoBomba(decimal afericaobomba)
        {
            AfericaoBomba = afericaobomba;

            return Build();
        }
        /// <summary>
        /// N(13,2)	VENDAS PELO BICO
        /// </summary>
        public Vdt ComVendasBico(decimal vendasbico)
        {
            VendasBico = vendasbico;

            return Build();
        }
    }
}
