/*
 * Collects the fields of an unloaded fiscal document through chained Setar calls and then builds
 * one in Criar. The concrete type is chosen from a single flag, and all other values are passed
 * unchanged to the base constructor, which checks only the access key. The same factory instance
 * keeps its state after Criar, so later calls reuse whatever was set before.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class DocumentoFiscalDescarregamentoFactory
    {
        /// <summary>
        /// Defaults to false, so a factory whose SetarIsCte is never called produces
        /// DocumentoFiscalDescarregamentoNfe.
        /// </summary>
        private bool _isCte;
        /// <summary>
        /// Stays null unless set. Criar then fails the base constructor's ChaveAcesso null check.
        /// </summary>
        private string _chaveAcesso;
        private string _segundoCodigoBarras;
        private IEnumerable<UnidadeTransporte> _unidadesTransporte;
        private bool _indicadorReentrega;
        /// <summary>
        /// Like _peso, this defaults to 0 and reaches the document without any range check.
        /// </summary>
        private decimal _precoTotal;
        private decimal _peso;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalDescarregamentoFactory SetarIsCte(bool isCte)
        {
            _isCte = isCte;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalDescarregamentoFactory SetarChaveAcesso(string chaveAcesso)
        {
            _chaveAcesso = chaveAcesso;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalDescarregamentoFactory SetarSegundoCodigoBarras(string segundoCodigoBarras)
        {
            _segundoCodigoBarras = segundoCodigoBarras;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalDescarregamentoFactory SetarIndicadorReentrega(bool indicadorReentrega)
        {
            _indicadorReentrega = indicadorReentrega;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalDescarregamentoFactory SetarUnidadesTransporte(IEnumerable<UnidadeTransporte> unidadesTransporte)
        {
            _unidadesTransporte = unidadesTransporte;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalDescarregamentoFactory SetarPrecoTotal(decimal preco)
        {
            _precoTotal = preco;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalDescarregamentoFactory SetarPeso(decimal peso)
        {
            _peso = peso;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalDescarregamento Criar()
        {
            // The flag selects only the subclass. Both branches pass the same six values in the
            // same order.
            if (_isCte)
            {
                return new DocumentoFiscalDescarregamentoCte(_chaveAcesso,
                                                                _segundoCodigoBarras,
                                                                _indicadorReentrega,
                                                                _unidadesTransporte,
                                                                _precoTotal,
                                                                _peso);
            }
            else
            {
                return new DocumentoFiscalDescarregamentoNfe(_chaveAcesso,
                                                                _segundoCodigoBarras,
                                                                _indicadorReentrega,
                                                                _unidadesTransporte,
                                                                _precoTotal,
                                                                _peso);
            }
        }
    }
}
