/*
 * Document type for the economic activity classification, sorted under Codigo 9 and edited with
 * DocumentoBaseViewModel. The factory adds it only for legal entities marked as emitente.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class CNAE : TipoDocumento
    {
        public override string Descricao
        {
            get { return "CNAE - Classificação Nacional de Atividade Econômica"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoBaseViewModel); }
        }

        public override int Codigo
        {
            get { return 9; }
        }
    }
}
