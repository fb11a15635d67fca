/*
 * Describes where a load is unloaded: a municipality plus the fiscal documents unloaded there. It
 * offers two ways to build one. The public constructor validates at once. Alternatively, Criar
 * returns an empty instance, ComMunicipio and ComDocumentosFiscaisDescarregamento fill it by
 * chaining, and Build passes the collected values through the validating constructor to produce
 * the final object.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class Descarregamento
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Descarregamento() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Descarregamento(Municipio municipio, IEnumerable<DocumentoFiscalDescarregamento> documentosFiscaisDescarregamento)
        {
            // Only the municipality is checked here. A null documents sequence is accepted and
            // stored as given. The message is formatted with the property name and the runtime
            // type name.
            AssertionConcern.AssertArgumentNotNull(
                    municipio,
                    string.Format(Messages.exception_NaoPodeSerNulo, "Municipio", GetType().Name));


            Municipio = municipio;
            // Only the sequence reference is assigned. Its items are not read until a caller
            // enumerates the property.
            DocumentosFiscaisDescarregamento = documentosFiscaisDescarregamento;
        }

        public virtual Municipio Municipio { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual IEnumerable<DocumentoFiscalDescarregamento> DocumentosFiscaisDescarregamento { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Descarregamento Criar()
        {
            return new Descarregamento();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Descarregamento ComMunicipio(Municipio municipio)
        {
            Municipio = municipio;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Descarregamento ComDocumentosFiscaisDescarregamento(IEnumerable<DocumentoFiscalDescarregamento> documentosfiscaisdescarregamento)
        {
            DocumentosFiscaisDescarregamento = documentosfiscaisdescarregamento;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Descarregamento Build()
        {
            return new Descarregamento(Municipio, DocumentosFiscaisDescarregamento);
        }
    }
}
