/*
 * Wraps a CnaeDto. ProjectedAsViewModel copies Codigo, Descricao, IdCnae and DataCancelamento into
 * notifying properties. TextoCancelado turns the cancellation date into display text and is
 * refreshed whenever DataCancelamento is set.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.ClassificacoesNacionaisAtividadesEconomicas;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CnaeViewModel : ViewModelDtoBase<CnaeDto>
    {
        public CnaeViewModel()
        {
        }

        public CnaeViewModel(CnaeDto dto)
            : base(dto)
        {
        }

        public int Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value); }
        } 
        
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public int IdCnae
        {
            get { return GetProperty(() => IdCnae); }
            set { SetProperty(() => IdCnae, value); }
        }

        public DateTime DataCancelamento
        {
            get { return GetProperty(() => DataCancelamento); }
            // Because the setter raises TextoCancelado, the derived text stays in step with the
            // date.
            set { SetProperty(() => DataCancelamento, value, () => RaisePropertyChanged(() => TextoCancelado));}
        }

        /// <summary>
        /// DateTime.MinValue, the default, counts as not cancelled and yields an empty string. Any
        /// later date is shown as dd/MM/yyyy, where "/" becomes the current culture's date
        /// separator.
        /// </summary>
        public string TextoCancelado
        {
            get { return DataCancelamento > DateTime.MinValue ? string.Format("Cancelado em {0:dd/MM/yyyy}", DataCancelamento): string.Empty; }
        }

        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
            IdCnae = Dto.IdCnae;
            DataCancelamento = Dto.DataCancelamento;
        }
    }
}
