/*
 * Base for document types: each supplies a code, description and editing view-model type. The
 * abbreviation defaults to the class name, with an optional mask type and text.
 */
using System;
using DevExpress.Xpf.Editors;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public abstract class TipoDocumento
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }

        public virtual string Sigla => this.GetType().Name;

        public virtual MaskType TipoMascara { get; }

        public virtual string Mascara { get; set; } = string.Empty;

        public abstract Type ViewModel { get; }
    }
}
