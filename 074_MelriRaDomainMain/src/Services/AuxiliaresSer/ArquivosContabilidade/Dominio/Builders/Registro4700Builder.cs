/*
 * Builds one Registro4700 per fiscal coupon, in order. Each record nests the coupon's Registro4710
 * and Registro4720 records, which come from their own builders. Coupons are set with
 * ComCuponsFiscais after Criar and kept in CuponsFiscais, which CriarRegistro4700 then walks.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    using System.Runtime.CompilerServices;

    public class Registro4700Builder
    {
        //Variáveis de Propriedades
        private IEnumerable<CupomFiscal> cuponsFiscais;


        //Contrutores da Classe
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro4700Builder()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro4700Builder(IEnumerable<CupomFiscal> cuponsfiscais)
        {
            CuponsFiscais = cuponsfiscais;
        }

        //Métodos da Classe
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro4700Builder Build()
        {
            return new Registro4700Builder(CuponsFiscais);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro4700Builder Criar()
        {
            return new Registro4700Builder();
        }

        //Métodos de Acesso SET
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro4700Builder ComCuponsFiscais(IEnumerable<CupomFiscal> cuponsfiscais)
        {
            CuponsFiscais = cuponsfiscais;
            // The assignment happens before Build, so both this instance and the returned copy
            // hold the same coupons.
            return Build();
        }

        //MÉTODOS DA CLASSASE 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Registro4700> CriarRegistro4700()
        {
            var registros4700 = new List<Registro4700>();
            // A builder made by Criar without ComCuponsFiscais has null coupons, and the loop then
            // throws NullReferenceException.
            foreach (var cupom in CuponsFiscais)
            {
                // The gross value is products plus services (90 + 10 gives 100) and the net value
                // is the coupon total. Other expenses go in as the addition, and the coupon counts
                // as cancelled only when its Situacao is a Cancelado instance. Each coupon gets
                // fresh 4710 and 4720 builders. A coupon without Pessoa throws when the CPF/CNPJ
                // is read.
                registros4700.Add(Registro4700.Criar().ComNumeroCupomCCF(cupom.Ccf).ComInscricaoCliente(cupom.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico()).ComValorProdutosServicos(cupom.TotalProdutos + cupom.TotalServicos).ComDescontoSobreCupom(cupom.TotalDescontoAplicado).ComValorLiquido(cupom.Total).ComSituacaoCancelada(cupom.Situacao is Cancelado).ComOrdemOperacaoCOO(cupom.Coo).ComValorAcrescimo(cupom.TotalOutrasDespesasAplicado).ComRegistro4710(Registro4710Builder.Criar().ComCupomFiscal(cupom).CriarRegistro4710()).ComRegistro4720(Registro4720Builder.Criar().ComCupomFiscal(cupom).CriarRegistro4720()));
            }

            return registros4700;
        }


        //Propriedades da Classe
        public virtual IEnumerable<CupomFiscal> CuponsFiscais
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => cuponsFiscais;

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => cuponsFiscais = value;
        }
    }
}
