/*
 * Gathers the values for an InformacaoTransacaoTef through chained setter calls and builds the
 * object in one step. Each Setar method stores its argument in the matching field and returns the
 * same factory, so the calls can be chained in any order and any of them can be skipped or
 * repeated, the last value winning. Criar then passes all stored fields, by position, to the
 * InformacaoTransacaoTef constructor. A field that was never set keeps its default of null, zero
 * or false, and the factory keeps its state after Criar, so one instance can produce several
 * objects.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    /// <summary>
    /// Holds no validation of its own: every value reaches the built object exactly as it was
    /// passed in, including null strings or negative amounts.
    /// </summary>
    public class InformacaoTransacaoTefFactory
    {
        decimal _acrescimo;
        string _codigoAutorizacaoTef;
        decimal _desconto;
        /// <summary>
        /// Stored as the same sequence reference the caller passed; Criar hands on that reference,
        /// so a lazily evaluated sequence is only walked by whoever reads it later.
        /// </summary>
        IEnumerable<string> _impresso;
        bool _isDebito;
        string _nomeAdministradora;
        string _nsu;
        string _numeroCartao;
        string _nomeCliente;
        /// <summary>
        /// Stays 0 when SetarNumeroParcelas is never called, and 0 is what Criar then passes on.
        /// </summary>
        int _numeroParcelas;
        /// <summary>
        /// Null unless SetarPessoa is called; Criar forwards it without a check.
        /// </summary>
        PessoaHistorico _pessoa;
        string _rede;
        decimal _saque;
        /// <summary>
        /// Written with its full namespace, because that Taxa type is not brought in by the file's
        /// using directives.
        /// </summary>
        Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Taxa _taxa;
        decimal _valor;
        bool _isCartaoPos;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarCodigoAutorizacaoTef(string codigoAutorizacaoTef)
        {
            // Assigned without any check, so a later call simply overwrites the earlier value.
            _codigoAutorizacaoTef = codigoAutorizacaoTef;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarSaque(decimal saque)
        {
            // A zero saque is the default, so skipping this call and passing 0 give the same
            // result.
            _saque = saque;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarRede(string rede)
        {
            _rede = rede;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarNsu(string nsu)
        {
            _nsu = nsu;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarIsDebito(bool isDebito)
        {
            _isDebito = isDebito;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarDesconto(decimal desconto)
        {
            _desconto = desconto;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarAcrescimo(decimal acrescimo)
        {
            // Kept apart from _desconto; Criar passes both to the constructor unchanged and
            // combines neither with _valor.
            _acrescimo = acrescimo;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarPessoa(PessoaHistorico pessoa)
        {
            _pessoa = pessoa;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarNumeroCartao(string numeroCartao)
        {
            _numeroCartao = numeroCartao;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarNomeCliente(string nomeCliente)
        {
            _nomeCliente = nomeCliente;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarNomeAdministradora(string nomeAdministradora)
        {
            _nomeAdministradora = nomeAdministradora;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarNumeroParcelas(int numeroParcelas)
        {
            // Zero or negative counts are accepted here as given.
            _numeroParcelas = numeroParcelas;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarImpresso(IEnumerable<string> impresso)
        {
            _impresso = impresso;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarTaxa(Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Taxa taxa)
        {
            _taxa = taxa;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTefFactory SetarIsCartaoPos(bool isCartaoPos)
        {
            // Defaults to false when not set, like _isDebito.
            _isCartaoPos = isCartaoPos;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoTef Criar()
        {
            // The argument order here follows the constructor, not the field declarations: _valor
            // comes before _acrescimo, and the sixteenth argument is always null and the last two
            // always false, so callers of this factory cannot set them. Several neighbouring
            // arguments share a type, so a swap such as _desconto with _acrescimo would still
            // compile; keep this list in step with the constructor when either changes.
            return new InformacaoTransacaoTef(_codigoAutorizacaoTef, _saque, _rede, _nsu, _isDebito, _desconto, _valor, _acrescimo, _pessoa, _numeroCartao, _nomeCliente, _nomeAdministradora, _numeroParcelas, _impresso, _taxa, null, _isCartaoPos, false, false);
        }
    }
}
