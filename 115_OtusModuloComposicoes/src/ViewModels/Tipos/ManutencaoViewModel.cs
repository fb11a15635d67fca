/*
 * Holds the quantity to assemble or disassemble. Subclasses apply it to the component stocks and
 * report the signed change for the composed product.
 */
using MelriRa.Application.Main.Dto.Cadastros.Produtos;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using DevExpress.Mvvm;

namespace Otus.Modulo.Composicoes.ViewModels.Tipos
{
    public abstract class ManutencaoViewModel : BindableBase
    {
        public decimal QuantidadeAAlterar
        {
            get { return GetProperty(() => QuantidadeAAlterar); }
            set { SetProperty(() => QuantidadeAAlterar, value); }
        }

        public abstract decimal Processar(ComposicaoMontagemDto dto);

        /// <summary>
        /// The base rule only needs a positive quantity. Overrides add their own limits and call
        /// this as well.
        /// </summary>
        public virtual bool ConsegueProcessar(decimal quantidade = decimal.Zero, decimal quantidadeMontada = decimal.Zero)
        {
            return (QuantidadeAAlterar > decimal.Zero);
        }
    }
}
