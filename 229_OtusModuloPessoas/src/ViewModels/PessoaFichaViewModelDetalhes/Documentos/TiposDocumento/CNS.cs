/*
 * Document type for the national health card, sorted under Codigo 19 and edited with
 * DocumentoBaseViewModel; the factory reads it only from natural-person data.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class CNS : TipoDocumento
    {
        public override string Descricao
        {
            get { return "CNS - Cartão Nacional de Saúde"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoBaseViewModel); }
        }

        public override int Codigo
        {
            get { return 19; }
        }
    }
}
