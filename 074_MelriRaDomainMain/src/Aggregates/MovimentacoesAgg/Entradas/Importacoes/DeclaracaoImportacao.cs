/*
 * DeclaracaoImportacao holds a validated import declaration header together with its Adicao items.
 * The constructor checks text lengths, rejects DateTime.MinValue for both dates and requires uf,
 * tipoViaTransporte and tipoIntermedio. It then turns the items into a list and requires that list
 * to hold 1 to 100 entries. Only after all checks does it assign the properties. Apart from
 * counting them, the constructor does not look at the items themselves.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using System.Collections.Generic;
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte;
using MelriRa.Infrastructure.Crosscutting.Model.TiposIntermedio;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes
{
    public class DeclaracaoImportacao
    {
        public DeclaracaoImportacao(string numero, DateTime data, string localDesembaraco, UF uf, DateTime dataDesembaraco, TipoViaTransporte tipoViaTransporte,
                                    TipoIntermedio tipoIntermedio, string codigoExportador, IEnumerable<Adicao> adicoes)
        {
            // numero is limited to a length of 1 to 15, while the two other text fields allow 1 to
            // 60.
            AssertionConcern.AssertArgumentLength(numero, 1, 15, string.Format(Messages.exception_Invalido, "numero", GetType().Name));
            // A DateTime cannot be null, so DateTime.MinValue, the default of an unset field,
            // stands in for "missing". That is why this check uses the NaoPodeSerNulo message.
            AssertionConcern.AssertArgumentNotEquals(data, DateTime.MinValue, string.Format(Messages.exception_NaoPodeSerNulo, "data", GetType().Name));
            AssertionConcern.AssertArgumentLength(localDesembaraco, 1, 60, string.Format(Messages.exception_Invalido, "localDesembaraco", GetType().Name));
            AssertionConcern.AssertArgumentLength(codigoExportador, 1, 60, string.Format(Messages.exception_Invalido, "codigoExportador", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(uf, string.Format(Messages.exception_NaoPodeSerNulo, "uf", GetType().Name));
            AssertionConcern.AssertArgumentNotEquals(dataDesembaraco, DateTime.MinValue, string.Format(Messages.exception_NaoPodeSerNulo, "dataDesembaraco", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(tipoViaTransporte, string.Format(Messages.exception_NaoPodeSerNulo, "tipoViaTransporte", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(tipoIntermedio, string.Format(Messages.exception_NaoPodeSerNulo, "tipoIntermedio", GetType().Name));

            // The list is counted once, and that same list object is stored in Adicoes, so the 1
            // to 100 range applies to what the property exposes. For example, 101 items are
            // rejected, and so is an empty list.
            var listaAdicoes = adicoes.ToListEmptyWhenNull();
            // Duplicate numero or sequencia values across items, and null items, are not detected
            // here.
            AssertionConcern.AssertArgumentRange(listaAdicoes.Count, 1, 100, string.Format(Messages.exception_Invalido, "listaAdicoes", GetType().Name));

            Numero = numero;
            Data = data;
            LocalDesembaraco = localDesembaraco;
            UF = uf;
            DataDesembaraco = dataDesembaraco;
            TipoViaTransporte = tipoViaTransporte;
            TipoIntermedio = tipoIntermedio;
            CodigoExportador = codigoExportador;
            Adicoes = listaAdicoes;
        }

        public virtual string Numero { get; protected set; }
        public virtual DateTime Data { get; protected set; }
        public virtual string LocalDesembaraco { get; protected set; }
        public virtual UF UF { get; protected set; }
        public virtual DateTime DataDesembaraco { get; protected set; }
        public virtual TipoViaTransporte TipoViaTransporte { get; protected set; }
        public virtual TipoIntermedio TipoIntermedio { get; protected set; }
        public virtual string CodigoExportador { get; protected set; }
        public virtual IEnumerable<Adicao> Adicoes { get; protected set; }

        /// <summary>
        /// This constructor skips every check, so Adicoes stays null and both dates stay
        /// DateTime.MinValue.
        /// </summary>
        public DeclaracaoImportacao() { }
    }
}
