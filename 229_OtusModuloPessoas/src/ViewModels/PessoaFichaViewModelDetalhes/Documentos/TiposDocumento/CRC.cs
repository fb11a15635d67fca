/*
 * Accountant registration type, sorted under Codigo 6. It uses DocumentoUFViewModel, so a UF can
 * be chosen but, unlike CRF, is not required.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class CRC : TipoDocumento
    {
        public override string Descricao
        {
            get { return "CRC - Conselho Regional de Contabilidade"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoUFViewModel); }
        }

        public override int Codigo => 6;
    }
}
