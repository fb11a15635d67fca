/*
 * Document type for the worker registration number, sorted under Codigo 12 and edited with
 * DocumentoBaseViewModel; the factory fills it from natural-person data.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class NIT : TipoDocumento
    {
        public override string Descricao
        {
            get { return "NIT - Número de Inscrição do Trabalhador"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoBaseViewModel); }
        }

        public override int Codigo
        {
            get { return 12; }
        }
    }
}
