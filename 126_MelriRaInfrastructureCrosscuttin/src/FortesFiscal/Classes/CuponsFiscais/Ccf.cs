using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    /// <summary>
    /// Registro “CCF” – Comprovante de Crédito ou
    /// Débito – CFP(Cupom Fiscal Padronizado)
    /// Descrição – Este registro identifica o somatório dos produtos de um cupom
    /// fiscal CFP, porém identificado de forma analítica.
    /// </summary>
    public class Ccf : Interfaces.IRegistro
    {
        /// <summary>
        /// Parameterless constructor used only by Criar; Cancelado starts false, so SituacaoCoo is
        /// "0" until ComCancelado(true) is called.
        /// </summary>
        private Ccf() { }

        /// <summary>
        /// Copy constructor used by Build; the derived and blank properties are not passed because
        /// they are computed.
        /// </summary>
        private Ccf(string coo, decimal servicos, decimal descontoglobal, int codigoparticipante, bool cancelado, decimal acrescimo, IEnumerable<Pcc> pcc)
        {
            Coo = coo;
            Servicos = servicos;
            DescontoGlobal = descontoglobal;
            CodigoParticipante = codigoparticipante;
            Cancelado = cancelado;
            Acrescimo = acrescimo;
            Pcc = pcc;
        }

        /// <summary>
        /// Record identifier that opens the line.
        /// </summary>
        public string Tipo => "CCF";
        /// <summary>
        /// N(06)	Coo*
        /// </summary>
        public string Coo { get; protected set; }
        /// <summary>
        ///  N(13,2)	Valor total do Serviço.
        /// </summary>
        public decimal Servicos { get; protected set; }
        /// <summary>
        /// N(13,2)	Desconto Global.
        /// </summary>
        public decimal DescontoGlobal { get; protected set; }
        /// <summary>
        /// N(0)	Este campo NÃO significa que o consumidor possui um cadastro de
        /// cliente válido conforme as informações obtidas no projeto Cupom
        /// Fiscal Padronizado.
        /// Preencher com os zeros, desde que o participante(adquirente) não tenha cadastro de participante com o fornecedor.
        /// </summary>
        public int CodigoParticipante { get; protected set; }
        /// <summary>
        /// A(01)	Indicar “2” se for Cancelado ou “0” se não houve Cancelamento
        /// </summary>
        public string SituacaoCoo => Cancelado ? "2" : "0";
        /// <summary>
        /// BOOLEAN - Indicar true se for Cancelado ou false se não houve Cancelamento
        /// </summary>
        public bool Cancelado { get; protected set;}
        /// <summary>
        /// N(13,2)	Acréscimo.
        /// </summary>
        public decimal Acrescimo { get; protected set; }
        /// <summary>
        /// A(02)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string UfOrigem => string.Empty;
        /// <summary>
        /// A(05)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string MunicipioOrigem => string.Empty;
        /// <summary>
        /// A(02)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string UfDestino => string.Empty;
        /// <summary>
        /// A(04)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string Cfop => string.Empty;
        /// <summary>
        /// A(01)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string Csta => string.Empty;
        /// <summary>
        /// A(02)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string Cstb => string.Empty;
        /// <summary>
        /// A(01)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string CodigoSituacaoTributariaCsosn => string.Empty;
        /// <summary>
        /// A(03)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string Csosn => string.Empty;
        /// <summary>
        /// A(15,2)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string ValorTotal => string.Empty;
        /// <summary>
        /// A(01)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string TributacaoIcms => string.Empty;
        /// <summary>
        /// A(15,2)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string BaseCalculoIcms => string.Empty;
        /// <summary>
        /// A(05,2)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string AliquotaIcms => string.Empty;
        /// <summary>
        /// A(02)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string CstCofins => string.Empty;
        /// <summary>
        /// A(15,2)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string BaseCalculoCofins => string.Empty;
        /// <summary>
        /// A(05,2)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string AliquotaCofins => string.Empty;
        /// <summary>
        /// A(15,2)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string ValorCofins => string.Empty;
        /// <summary>
        /// A(03)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string NaturezaReceitaCofins => string.Empty;
        /// <summary>
        /// A(02)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string CstPis => string.Empty;
        /// <summary>
        /// A(15,2)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string BaseCalculoPis => string.Empty;
        /// <summary>
        /// A(05,2)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string AliquotaPis => string.Empty;
        /// <summary>
        /// A(15,2)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string ValorPis => string.Empty;
        /// <summary>
        /// A(03)	Espaços em branco no Posicional “0”.
        /// </summary>
        public string NaturezaReceitaPis => string.Empty;
        /// <summary>
        /// Registro “PCC” – Produtos do Comprovante de Crédito ou Débito
        /// </summary>
        public IEnumerable<Pcc> Pcc { get; protected set; }

        /// <summary>
        /// The concatenation order fixes positions. The six data fields come first, then the 22
        /// blank fields, whose widths must stay as listed so the trailing positions line up.
        /// CodigoParticipante goes through FormatarInteiro with no width, so 0 is what marks a
        /// participant with no registration.
        /// </summary>
        public string ObterLinha()
        {
            return
                $"{Tipo}" +
                $"{Formatos.FormatarAlfanumerico(Coo, 6)}" +
                $"{Formatos.FormatarNumerico(Servicos, 2)}" +
                $"{Formatos.FormatarNumerico(DescontoGlobal, 2)}" +
                $"{Formatos.FormatarInteiro(CodigoParticipante)}" +
                $"{Formatos.FormatarAlfanumerico(SituacaoCoo, 1)}" +
                $"{Formatos.FormatarNumerico(Acrescimo, 2)}" +
                $"{Formatos.FormatarAlfanumerico(UfOrigem, 2)}" +
                $"{Formatos.FormatarAlfanumerico(MunicipioOrigem, 5)}" +
                $"{Formatos.FormatarAlfanumerico(UfDestino, 2)}" +
                $"{Formatos.FormatarAlfanumerico(Cfop, 4)}" +
                $"{Formatos.FormatarAlfanumerico(Csta, 1)}" +
                $"{Formatos.FormatarAlfanumerico(Cstb, 2)}" +
                $"{Formatos.FormatarAlfanumerico(CodigoSituacaoTributariaCsosn, 1)}" +
                $"{Formatos.FormatarAlfanumerico(Csosn, 3)}" +
                $"{Formatos.FormatarAlfanumerico(ValorTotal, 15)}" +
                $"{Formatos.FormatarAlfanumerico(TributacaoIcms, 1)}" +
                $"{Formatos.FormatarAlfanumerico(BaseCalculoIcms, 15)}" +
                $"{Formatos.FormatarAlfanumerico(AliquotaIcms, 5)}" +
                $"{Formatos.FormatarAlfanumerico(CstCofins, 2)}" +
                $"{Formatos.FormatarAlfanumerico(BaseCalculoCofins, 15)}" +
                $"{Formatos.FormatarAlfanumerico(AliquotaCofins, 5)}" +
                $"{Formatos.FormatarAlfanumerico(ValorCofins, 15)}" +
                $"{Formatos.FormatarAlfanumerico(NaturezaReceitaCofins, 3)}" +
                $"{Formatos.FormatarAlfanumerico(CstPis, 2)}" +
                $"{Formatos.FormatarAlfanumerico(BaseCalculoPis, 15)}" +
                $"{Formatos.FormatarAlfanumerico(AliquotaPis, 5)}" +
                $"{Formatos.FormatarAlfanumerico(ValorPis, 15)}" +
                $"{Formatos.FormatarAlfanumerico(NaturezaReceitaPis, 3)}";
        }

        /// <summary>
        /// Copies the stored fields, including the shared Pcc reference; the computed properties
        /// are rebuilt from Cancelado.
        /// </summary>
        protected Ccf Build() => new Ccf(Coo, Servicos, DescontoGlobal, CodigoParticipante, Cancelado, Acrescimo, Pcc);

        /// <summary>
        /// Entry point for the chained Com calls; a Coo left unset is null when ObterLinha formats
        /// it.
        /// </summary>
        public static Ccf Criar() => new Ccf();

        /// <summary>
        /// N(06)	Coo*
        /// </summary>
        public Ccf ComCoo(string coo)
        {
            // Taken as text with no check; only the 6-position width is applied on output.
            Coo = coo;

            return Build();
        }
        /// <summary>
        ///  N(13,2)	Valor total do Serviço.
        /// </summary>
        public Ccf ComServicos(decimal servicos)
        {
            Servicos = servicos;

            return Build();
        }
        /// <summary>
        /// N(13,2)	Desconto Global.
        /// </summary>
        public Ccf ComDescontoGlobal(decimal descontoglobal)
        {
            DescontoGlobal = descontoglobal;

            return Build();
        }
        /// <summary>
        /// N(0)	Este campo NÃO significa que o consumidor possui um cadastro de
        /// cliente válido conforme as informações obtidas no projeto Cupom
        /// Fiscal Padronizado.
        /// Preencher com os zeros, desde que o participante(adquirente) não tenha cadastro de participante com o fornecedor.
        /// </summary>
        public Ccf ComCodigoParticipante(int codigoparticipante)
        {
            CodigoParticipante = codigoparticipante;

            return Build();
        }
        /// <summary>
        /// BOOLEAN - Indicar true se for Cancelado ou false se não houve Cancelamento
        /// </summary>
        public Ccf ComCancelado(bool cancelado)
        {
            // This is the only input to SituacaoCoo.
            Cancelado = cancelado;

            return Build();
        }
        /// <summary>
        /// N(13,2)	Acréscimo.
        /// </summary>
        public Ccf ComAcrescimo(decimal acrescimo)
        {
            Acrescimo = acrescimo;

            return Build();
        }
        /// <summary>
        /// Keeps the given sequence by reference; a lazy query is enumerated again on each read.
        /// </summary>
        public Ccf ComPcc(IEnumerable<Pcc> pcc)
        {
            Pcc = pcc;

            return Build();
        }
    }
}
