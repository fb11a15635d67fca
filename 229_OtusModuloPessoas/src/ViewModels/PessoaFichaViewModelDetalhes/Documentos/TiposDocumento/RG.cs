/*
 * Identity card type, sorted under Codigo 14. DocumentoUFExpedicaoEmissorViewModel edits its UF,
 * issuer and issue date, all kept on the Rg DTO that the factory attaches.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class RG : TipoDocumento
    {
        public override string Descricao
        {
            get { return "RG - Registro Geral"; }
        }

        public override Type ViewModel
        {
            get { return typeof (DocumentoUFExpedicaoEmissorViewModel); }
        }

        public override int Codigo
        {
            get { return 14; }
        }
    }
}
