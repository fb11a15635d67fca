/*
 * Document type for the driver's licence, sorted under Codigo 11. It is edited with
 * DocumentoCNHViewModel, and the factory passes the whole Cnh DTO along with its number.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class CNH : TipoDocumento
    {
        public override string Descricao
        {
            get { return "CNH - Cadastro Nacional de Habilitação"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoCNHViewModel); }
        }

        public override int Codigo
        {
            get { return 11; }
        }
    }
}
