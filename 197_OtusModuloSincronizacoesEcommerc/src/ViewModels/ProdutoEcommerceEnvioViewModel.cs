/*
 * Edits the shipping data of an e-commerce product sync DTO: the free-shipping flag and integer
 * width, height, length and weight. ProjectedAsViewModel copies the DTO's values into bindable
 * properties. AtualizarDto writes them back into a target DTO and then delegates to the base
 * class.
 */
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ProdutoEcommerceEnvioViewModel : ViewModelDtoBase<ProdutoSincronizacaoEcommerceDto>
    {
        public ProdutoEcommerceEnvioViewModel(ProdutoSincronizacaoEcommerceDto dto) : base(dto)
        {
        }

        public bool FreteGratis
        {
            get { return GetProperty(() => FreteGratis ); }
            set { SetProperty(() => FreteGratis, value); }
        }

        public int Largura
        {
            get { return GetProperty(() => Largura); }
            set { SetProperty(() => Largura, value); }
        }

        public int Altura
        {
            get { return GetProperty(() => Altura); }
            set { SetProperty(() => Altura, value); }
        }

        public int Comprimento
        {
            get { return GetProperty(() => Comprimento); }
            set { SetProperty(() => Comprimento, value); }
        }

        public int Peso
        {
            get { return GetProperty(() => Peso); }
            set { SetProperty(() => Peso, value); }
        }

        public override void ProjectedAsViewModel()
        {
            FreteGratis = Dto.FreteGratis;
            Largura = Dto.Largura;
            Altura = Dto.Altura;
            Comprimento = Dto.Comprimento;
            Peso = Dto.Peso;

            // Raised after the values are loaded so that bindings re-read Valid.
            RaisePropertyChanged(() => Valid);
        }

        /// <summary>
        /// Writes only when the target is a ProdutoSincronizacaoEcommerceDto. For any other type,
        /// or null, the cast yields null and the method returns without calling the base update.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var _dto = dto as ProdutoSincronizacaoEcommerceDto;

            if (HelperObject.IsNull(_dto))
                return;

            _dto.FreteGratis = FreteGratis;
            _dto.Largura = Largura;
            _dto.Altura = Altura;
            _dto.Peso = Peso;
            _dto.Comprimento = Comprimento;

            base.AtualizarDto(ref _dto);
        }

        /// <summary>
        /// There are no field rules, so this tab always reports itself valid.
        /// </summary>
        public override bool Valid
        {
            get { return true; }
        }
    }
}
