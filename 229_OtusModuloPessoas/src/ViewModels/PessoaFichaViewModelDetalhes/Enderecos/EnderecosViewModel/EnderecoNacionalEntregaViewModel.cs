/*
 * Extends the national address editor with two text fields, CnpjRecebedor and IeRecebedor, and is
 * chosen when the address type is Entrega. ProjectedAsViewModel lets the base load its fields
 * first, then copies these two from the DTO. AtualizarDto writes them back before the base writes
 * the rest, and does nothing when the target is not an EnderecoDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System.Linq.Expressions;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.EnderecosViewModel
{
    public class EnderecoNacionalEntregaViewModel : EnderecoNacionalViewModel
    {
        public string CnpjRecebedor
        {
            get { return GetProperty(() => CnpjRecebedor); }
            set { SetProperty(() => CnpjRecebedor, value); }
        }

        public string IeRecebedor
        {
            get { return GetProperty(() => IeRecebedor); }
            set { SetProperty(() => IeRecebedor, value); }
        }

        public EnderecoNacionalEntregaViewModel(EnderecoDto enderecoDto)
            : base(enderecoDto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            CnpjRecebedor = Dto.CnpjRecebedor;
            IeRecebedor = Dto.IeRecebedor;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var enderecoDto = (object)dto as EnderecoDto;
            if (enderecoDto == null)
            {
                return;
            }

            enderecoDto.CnpjRecebedor = CnpjRecebedor;
            enderecoDto.IeRecebedor = IeRecebedor;

            base.AtualizarDto(ref enderecoDto);
        }
    }
}
