/*
 * Wraps a BoleanoDto as a bindable true/false setting with an optional note. It rebuilds a
 * BoleanoDto from the title and the current value. Through IParametroPersistivel it lets a
 * persistence layer read and write that value as text.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using System.Linq.Expressions;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class BoleanoViewModel : TipoViewModelBase, IParametroPersistivel
    {
        #region Construtor

        /// <summary>
        /// Copies the DTO's value after the base constructor has received the same DTO; observacao
        /// defaults to an empty string, not null.
        /// </summary>
        public BoleanoViewModel(BoleanoDto dto, string observacao = "")
            : base(dto)
        {
            Valor = dto.Valor;
            Observacao = observacao;
        }

        #endregion Construtor

        public bool Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        #region Converções

        public BoleanoDto Dto
        {
            get
            {
                // A new DTO is built on every read, so edits made to the returned object do not
                // flow back into this view model.
                return new BoleanoDto
                {
                    Titulo = this.Titulo,
                    Valor = Valor
                };
            }
        }

        #endregion Converções

        #region Métodos IParametroPersistivel

        public string ObterValorSerializado()
        {
            // bool.ToString gives "True" or "False", and bool.TryParse below accepts both, so a
            // saved value reads back as the same bool.
            return Valor.ToString();
        }

        public void AplicarValorSerializado(string valor)
        {
            bool valorDesserializado;
            // Text that is not a boolean, including null or empty, is ignored without an
            // exception, and Valor keeps its previous value.
            if (bool.TryParse(valor, out valorDesserializado))
            {
                Valor = valorDesserializado;
            }
        }

        #endregion Métodos IParametroPersistivel
    }
}
