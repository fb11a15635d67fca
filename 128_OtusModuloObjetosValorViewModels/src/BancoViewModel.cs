/*
 * Wraps a BancoDto for display. ProjectedAsViewModel pulls Codigo and Descricao from the wrapped
 * Dto into notifying properties, and CodigoDescricao joins them into one label. AtualizarDto
 * writes the wrapped Dto's fields onto another BancoDto and then hands that object to the base
 * class.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class BancoViewModel : ViewModelDtoBase<BancoDto>
    {
        public BancoViewModel()
        {
        }

        public BancoViewModel(BancoDto dto)
            : base(dto)
        {
        }

        public int Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value, OnCodigoDescricaoChanged); }
        } 

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value, OnCodigoDescricaoChanged); }
        }

        /// <summary>
        /// The label is computed on every read rather than stored, so both setters raise its change
        /// through OnCodigoDescricaoChanged. Codigo 12 with Descricao "Teste" gives "12 - Teste",
        /// and a null Descricao gives "12 - ".
        /// </summary>
        public string CodigoDescricao
        {
            get { return string.Format("{0} - {1}", Codigo, Descricao);}
        }

        private void OnCodigoDescricaoChanged()
        {
            RaisePropertyChanged(() => CodigoDescricao);
        }

        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
        }

        /// <summary>
        /// Copies come from the wrapped Dto, not from the view-model properties. A target that is
        /// not a BancoDto returns at once and never reaches the base update.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoAtualizado = dto as BancoDto;
            if (dtoAtualizado == null)
                return;
           dtoAtualizado.Codigo = Dto.Codigo;
            dtoAtualizado.Descricao = Dto.Descricao;
            dtoAtualizado.Carteiras = Dto.Carteiras;
            dtoAtualizado.Digito = Dto.Digito;
            dtoAtualizado.EspeciesTitulo = Dto.EspeciesTitulo;
            dtoAtualizado.FormasCadastramento = Dto.FormasCadastramento;
            dtoAtualizado.Instrucoes = Dto.Instrucoes;
            dtoAtualizado.LayoutsArquivoRemessaRetornoDto = Dto.LayoutsArquivoRemessaRetornoDto;
            dtoAtualizado.Solucoes = Dto.Solucoes;
            dtoAtualizado.TiposCobranca = Dto.TiposCobranca;
            dtoAtualizado.TiposDistribuicao = Dto.TiposDistribuicao;
            dtoAtualizado.TiposEmissao = Dto.TiposEmissao;
            base.AtualizarDto(ref dtoAtualizado);
        }
    }
}
