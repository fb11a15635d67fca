/*
 * Represents the record whose line begins with 3030. It is a per-item line with a code, a movement
 * date, quantities and values, and ISSQN, PIS and COFINS figures with their CST codes, revenue
 * natures and collection codes. An empty instance comes from Criar. Each Com call stores one value
 * on the current instance and returns a new one copied by Build, so a full record is a long chain
 * of Com calls. ObterLinha writes all thirty fields after the type code, in constructor order,
 * then appends the delimiter. Nothing derives or checks one value from another; each amount is
 * written exactly as supplied.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// Private constructors keep creation inside Criar and Build. The protected setters mean
    /// outside code changes a value only through its Com method.
    /// </summary>
    public class Registro3030 : IRegistro
    {
        #region [ CONSTRUTORES ]

        /// <summary>
        /// Starting state for Criar: strings are null, CST codes and amounts are 0, and
        /// DataMovimentacao is DateTime.MinValue.
        /// </summary>
        private Registro3030()
        {
        }

        /// <summary>
        /// Called only from Build with thirty positional values, twenty of them decimal. A swapped
        /// pair of arguments in Build would still compile and would silently move an amount into
        /// the wrong field.
        /// </summary>
        private Registro3030(
            string codigo,
            DateTime datamovimentacao,
            decimal quantidade,
            decimal valorservico,
            decimal valordesconto,
            decimal valorunitario,
            int cstissqn,
            decimal basecalculoissqn,
            decimal aliquotaissqn,
            decimal valorissqn,
            decimal isentasissqn,
            decimal naoincidenciaissqn,
            decimal issretido,
            decimal quantidadecancelada,
            decimal valorcancelamento,
            int cstpis,
            decimal basecalculopis,
            decimal aliquotapis,
            decimal valorpis,
            int cstcofins,
            decimal basecalculocofins,
            decimal aliquotacofins,
            decimal valorcofins,
            string descricaocomplementar,
            string naturezareceitapis,
            string naturezareceitacofins,
            decimal exclusaocooperativa,
            decimal percentualreducaobasecalculopiscofins,
            string codigorecolhimentopis,
            string codigorecolhimentocofins
        )
        {
            // The assignments mirror the parameter order, which in turn mirrors the term order in
            // ObterLinha. Keeping the three in step lets a new field be checked end to end in one
            // pass.
            this.Codigo = codigo;
            this.DataMovimentacao = datamovimentacao;
            this.Quantidade = quantidade;
            this.ValorServico = valorservico;
            this.ValorDesconto = valordesconto;
            this.ValorUnitario = valorunitario;
            this.CstIssqn = cstissqn;
            this.BaseCalculoIssqn = basecalculoissqn;
            this.AliquotaIssqn = aliquotaissqn;
            this.ValorIssqn = valorissqn;
            this.IsentasIssqn = isentasissqn;
            this.NaoIncidenciaIssqn = naoincidenciaissqn;
            this.IssRetido = issretido;
            this.QuantidadeCancelada = quantidadecancelada;
            this.ValorCancelamento = valorcancelamento;
            this.CstPis = cstpis;
            this.BaseCalculoPis = basecalculopis;
            this.AliquotaPis = aliquotapis;
            this.ValorPis = valorpis;
            this.CstCofins = cstcofins;
            this.BaseCalculoCofins = basecalculocofins;
            this.AliquotaCofins = aliquotacofins;
            this.ValorCofins = valorcofins;
            this.DescricaoComplementar = descricaocomplementar;
            this.NaturezaReceitaPis = naturezareceitapis;
            this.NaturezaReceitaCofins = naturezareceitacofins;
            this.ExclusaoCooperativa = exclusaocooperativa;
            this.PercentualReducaoBaseCalculoPisCofins = percentualreducaobasecalculopiscofins;
            this.CodigoRecolhimentoPis = codigorecolhimentopis;
            this.CodigoRecolhimentoCofins = codigorecolhimentocofins;
        }

        #endregion [ CONSTRUTORES ]

        #region [ PROPRIEDADES ]

        /// <summary>
        /// Constant code that opens the line, ahead of Codigo.
        /// </summary>
        public string Tipo
        {
            get { return "3030"; }
        }

        /// <summary>
        /// Codigo is the first field after the type and is written as text through
        /// FormatarAlfanumerico.
        /// </summary>
        public string Codigo { get; protected set; }

        public DateTime DataMovimentacao { get; protected set; }

        public decimal Quantidade { get; protected set; }

        public decimal ValorServico { get; protected set; }

        public decimal ValorDesconto { get; protected set; }

        /// <summary>
        /// ValorUnitario is the one value in the service group that ObterLinha writes with 4
        /// instead of 2.
        /// </summary>
        public decimal ValorUnitario { get; protected set; }

        /// <summary>
        /// The CST codes are int, so a code with leading zeros is held without them. They go
        /// through FormatarNumerico with no argument, unlike the decimal amounts beside them.
        /// </summary>
        public int CstIssqn { get; protected set; }

        public decimal BaseCalculoIssqn { get; protected set; }

        public decimal AliquotaIssqn { get; protected set; }

        public decimal ValorIssqn { get; protected set; }

        public decimal IsentasIssqn { get; protected set; }

        public decimal NaoIncidenciaIssqn { get; protected set; }

        /// <summary>
        /// IssRetido is a decimal amount, not a flag. It is written with FormatarNumerico(2) right
        /// after NaoIncidenciaIssqn.
        /// </summary>
        public decimal IssRetido { get; protected set; }

        /// <summary>
        /// QuantidadeCancelada and ValorCancelamento are stored independently. Nothing here derives
        /// either one from Quantidade or ValorServico.
        /// </summary>
        public decimal QuantidadeCancelada { get; protected set; }

        public decimal ValorCancelamento { get; protected set; }

        public int CstPis { get; protected set; }

        public decimal BaseCalculoPis { get; protected set; }

        /// <summary>
        /// AliquotaPis, like AliquotaCofins, is written with 4, while AliquotaIssqn uses 2.
        /// </summary>
        public decimal AliquotaPis { get; protected set; }

        public decimal ValorPis { get; protected set; }

        public int CstCofins { get; protected set; }

        public decimal BaseCalculoCofins { get; protected set; }

        public decimal AliquotaCofins { get; protected set; }

        public decimal ValorCofins { get; protected set; }

        public string DescricaoComplementar { get; protected set; }

        /// <summary>
        /// The revenue natures are strings, so each one is written through FormatarAlfanumerico as
        /// given.
        /// </summary>
        public string NaturezaReceitaPis { get; protected set; }

        public string NaturezaReceitaCofins { get; protected set; }

        public decimal ExclusaoCooperativa { get; protected set; }

        /// <summary>
        /// A single reduction percentage shared by PIS and COFINS. It is stored once and written
        /// once, right after ExclusaoCooperativa.
        /// </summary>
        public decimal PercentualReducaoBaseCalculoPisCofins { get; protected set; }

        public string CodigoRecolhimentoPis { get; protected set; }

        public string CodigoRecolhimentoCofins { get; protected set; }

        #endregion [ PROPRIEDADES ]

        #region [ MÉTODOS ]

        /// <summary>
        /// Starts a chain. Even a minimal record writes every field, using the defaults for
        /// anything never set.
        /// </summary>
        public static Registro3030 Criar()
        {
            return new Registro3030();
        }

        /// <summary>
        /// Copies the thirty current values into a new instance; each Com method returns this copy.
        /// </summary>
        protected Registro3030 Build()
        {
            return new Registro3030(
                this.Codigo,
                this.DataMovimentacao,
                this.Quantidade,
                this.ValorServico,
                this.ValorDesconto,
                this.ValorUnitario,
                this.CstIssqn,
                this.BaseCalculoIssqn,
                this.AliquotaIssqn,
                this.ValorIssqn,
                this.IsentasIssqn,
                this.NaoIncidenciaIssqn,
                this.IssRetido,
                this.QuantidadeCancelada,
                this.ValorCancelamento,
                this.CstPis,
                this.BaseCalculoPis,
                this.AliquotaPis,
                this.ValorPis,
                this.CstCofins,
                this.BaseCalculoCofins,
                this.AliquotaCofins,
                this.ValorCofins,
                this.DescricaoComplementar,
                this.NaturezaReceitaPis,
                this.NaturezaReceitaCofins,
                this.ExclusaoCooperativa,
                this.PercentualReducaoBaseCalculoPisCofins,
                this.CodigoRecolhimentoPis,
                this.CodigoRecolhimentoCofins
            );
        }

        /// <summary>
        /// Each Com method assigns to the current instance first and then calls Build, so the
        /// receiver and the returned object both hold the new value. Example: with var a =
        /// Registro3030.Criar(); var b = a.ComQuantidade(3m); both a.Quantidade and b.Quantidade
        /// are 3. A later b.ComValorServico(10m) changes b and the object it returns, but not a.
        /// </summary>
        public Registro3030 ComCodigo(string codigo)
        {
            this.Codigo = codigo;
            return Build();
        }

        public Registro3030 ComDataMovimentacao(DateTime datamovimentacao)
        {
            this.DataMovimentacao = datamovimentacao;
            return Build();
        }

        public Registro3030 ComQuantidade(decimal quantidade)
        {
            this.Quantidade = quantidade;
            return Build();
        }

        public Registro3030 ComValorServico(decimal valorservico)
        {
            this.ValorServico = valorservico;
            return Build();
        }

        public Registro3030 ComValorDesconto(decimal valordesconto)
        {
            this.ValorDesconto = valordesconto;
            return Build();
        }

        public Registro3030 ComValorUnitario(decimal valorunitario)
        {
            this.ValorUnitario = valorunitario;
            return Build();
        }

        /// <summary>
        /// Takes an int; how the number is padded in the line depends entirely on FormatarNumerico.
        /// </summary>
        public Registro3030 ComCstIssqn(int cstissqn)
        {
            this.CstIssqn = cstissqn;
            return Build();
        }

        public Registro3030 ComBaseCalculoIssqn(decimal basecalculoissqn)
        {
            this.BaseCalculoIssqn = basecalculoissqn;
            return Build();
        }

        public Registro3030 ComAliquotaIssqn(decimal aliquotaissqn)
        {
            this.AliquotaIssqn = aliquotaissqn;
            return Build();
        }

        public Registro3030 ComValorIssqn(decimal valorissqn)
        {
            this.ValorIssqn = valorissqn;
            return Build();
        }

        public Registro3030 ComIsentasIssqn(decimal isentasissqn)
        {
            this.IsentasIssqn = isentasissqn;
            return Build();
        }

        public Registro3030 ComNaoIncidenciaIssqn(decimal naoincidenciaissqn)
        {
            this.NaoIncidenciaIssqn = naoincidenciaissqn;
            return Build();
        }

        public Registro3030 ComIssRetido(decimal issretido)
        {
            this.IssRetido = issretido;
            return Build();
        }

        public Registro3030 ComQuantidadeCancelada(decimal quantidadecancelada)
        {
            this.QuantidadeCancelada = quantidadecancelada;
            return Build();
        }

        public Registro3030 ComValorCancelamento(decimal valorcancelamento)
        {
            this.ValorCancelamento = valorcancelamento;
            return Build();
        }

        /// <summary>
        /// CstPis opens the PIS group in the line, followed by its base, rate and value.
        /// </summary>
        public Registro3030 ComCstPis(int cstpis)
        {
            this.CstPis = cstpis;
            return Build();
        }

        public Registro3030 ComBaseCalculoPis(decimal basecalculopis)
        {
            this.BaseCalculoPis = basecalculopis;
            return Build();
        }

        public Registro3030 ComAliquotaPis(decimal aliquotapis)
        {
            this.AliquotaPis = aliquotapis;
            return Build();
        }

        public Registro3030 ComValorPis(decimal valorpis)
        {
            this.ValorPis = valorpis;
            return Build();
        }

        /// <summary>
        /// CstCofins opens the COFINS group, mirroring CstPis for PIS.
        /// </summary>
        public Registro3030 ComCstCofins(int cstcofins)
        {
            this.CstCofins = cstcofins;
            return Build();
        }

        public Registro3030 ComBaseCalculoCofins(decimal basecalculocofins)
        {
            this.BaseCalculoCofins = basecalculocofins;
            return Build();
        }

        public Registro3030 ComAliquotaCofins(decimal aliquotacofins)
        {
            this.AliquotaCofins = aliquotacofins;
            return Build();
        }

        public Registro3030 ComValorCofins(decimal valorcofins)
        {
            this.ValorCofins = valorcofins;
            return Build();
        }

        /// <summary>
        /// Written through FormatarAlfanumerico with no extra argument, unlike Registro3010's
        /// Descricao, which passes 300.
        /// </summary>
        public Registro3030 ComDescricaoComplementar(string descricaocomplementar)
        {
            this.DescricaoComplementar = descricaocomplementar;
            return Build();
        }

        public Registro3030 ComNaturezaReceitaPis(string naturezareceitapis)
        {
            this.NaturezaReceitaPis = naturezareceitapis;
            return Build();
        }

        public Registro3030 ComNaturezaReceitaCofins(string naturezareceitacofins)
        {
            this.NaturezaReceitaCofins = naturezareceitacofins;
            return Build();
        }

        /// <summary>
        /// ExclusaoCooperativa is written with 2, right after the COFINS revenue nature.
        /// </summary>
        public Registro3030 ComExclusaoCooperativa(decimal exclusaocooperativa)
        {
            this.ExclusaoCooperativa = exclusaocooperativa;
            return Build();
        }

        public Registro3030 ComPercentualReducaoBaseCalculoPisCofins(decimal percentualreducaobasecalculopiscofins)
        {
            this.PercentualReducaoBaseCalculoPisCofins = percentualreducaobasecalculopiscofins;
            return Build();
        }

        public Registro3030 ComCodigoRecolhimentoPis(string codigorecolhimentopis)
        {
            this.CodigoRecolhimentoPis = codigorecolhimentopis;
            return Build();
        }

        /// <summary>
        /// Sets the last value before the delimiter; a new trailing field would go after this term
        /// in ObterLinha.
        /// </summary>
        public Registro3030 ComCodigoRecolhimentoCofins(string codigorecolhimentocofins)
        {
            this.CodigoRecolhimentoCofins = codigorecolhimentocofins;
            return Build();
        }

        /// <summary>
        /// Chooses the formatter by type. Strings use FormatarAlfanumerico, DataMovimentacao uses
        /// FormatarData with dd/MM/yyyy, and the CST ints use FormatarNumerico with no argument.
        /// Decimals pass 2, except ValorUnitario, AliquotaPis and AliquotaCofins, which pass 4.
        /// </summary>
        public string ObterLinha()
        {
            // Moving or inserting a term shifts every later field in the line. A new field must go
            // at the position the line layout expects, and must also be added to the constructor,
            // Build and a new Com method.
            return (
                this.Tipo.FormatarAlfanumerico() +
                this.Codigo.FormatarAlfanumerico() +
                this.DataMovimentacao.FormatarData("dd/MM/yyyy") +
                this.Quantidade.FormatarNumerico(2) +
                this.ValorServico.FormatarNumerico(2) +
                this.ValorDesconto.FormatarNumerico(2) +
                this.ValorUnitario.FormatarNumerico(4) +
                this.CstIssqn.FormatarNumerico() +
                this.BaseCalculoIssqn.FormatarNumerico(2) +
                this.AliquotaIssqn.FormatarNumerico(2) +
                this.ValorIssqn.FormatarNumerico(2) +
                this.IsentasIssqn.FormatarNumerico(2) +
                this.NaoIncidenciaIssqn.FormatarNumerico(2) +
                this.IssRetido.FormatarNumerico(2) +
                this.QuantidadeCancelada.FormatarNumerico(2) +
                this.ValorCancelamento.FormatarNumerico(2) +
                this.CstPis.FormatarNumerico() +
                this.BaseCalculoPis.FormatarNumerico(2) +
                this.AliquotaPis.FormatarNumerico(4) +
                this.ValorPis.FormatarNumerico(2) +
                this.CstCofins.FormatarNumerico() +
                this.BaseCalculoCofins.FormatarNumerico(2) +
                this.AliquotaCofins.FormatarNumerico(4) +
                this.ValorCofins.FormatarNumerico(2) +
                this.DescricaoComplementar.FormatarAlfanumerico() +
                this.NaturezaReceitaPis.FormatarAlfanumerico() +
                this.NaturezaReceitaCofins.FormatarAlfanumerico() +
                this.ExclusaoCooperativa.FormatarNumerico(2) +
                this.PercentualReducaoBaseCalculoPisCofins.FormatarNumerico(2) +
                this.CodigoRecolhimentoPis.FormatarAlfanumerico() +
                this.CodigoRecolhimentoCofins.FormatarAlfanumerico() +
                Formatos.Delimitador
            );
        }

        #endregion [ MÉTODOS ]
    }
}
