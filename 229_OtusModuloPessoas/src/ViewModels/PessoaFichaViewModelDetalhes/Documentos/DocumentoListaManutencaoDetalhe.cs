/*
 * Document list for a person record: the base is built from the DTO collection, and
 * InstanciarFichas then fills it with detail items produced by a caller-supplied factory.
 */
using System;
using System.Collections.Generic;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos
{
    public class DocumentoListaManutencaoDetalhe : ListaDetalheManutencaoBase<Documento, DocumentoFichaManutencaoDetalhe>
    {
        #region Construtor

        public DocumentoListaManutencaoDetalhe(IEnumerable<Documento> dtos) : base(dtos)
        {

        }

        #endregion

        #region SubRotinas

        /// <summary>
        /// Walks base.Dtos in order, calls the factory once per DTO and passes each result to
        /// base.Adicionar.
        /// </summary>
        public void InstanciarFichas(Func<Documento, DocumentoFichaManutencaoDetalhe> instanciar)
        {
            foreach (var dto in base.Dtos)
            {
                base.Adicionar(instanciar(dto));
            }
        }

        #endregion
    }
}
