/*
 * Bindable view model for one DCB ANVISA DTO. ProjectedAsViewModel copies its code, description
 * and Cas into properties kept by the base class through GetProperty and SetProperty. Unlike the
 * CST view models, Codigo is a string and there is no combined label. For that reason the setters
 * pass no extra callback.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class DCBAnvisaViewModel : ViewModelDtoBase<DCBAnvisaDto>, IViewModelTitulo
    {
        public DCBAnvisaViewModel()
        {
        }

        public DCBAnvisaViewModel(DCBAnvisaDto dto)
            : base(dto)
        {
        }

        public string Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string Cas
        {
            get { return GetProperty(() => Cas); }
            set { SetProperty(() => Cas, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
            Cas = Dto.Cas;
        }

        public string ToTituloLista()
        {
            return "Denominações Comuns Brasileira - ANVISA";
        }
    }
}
