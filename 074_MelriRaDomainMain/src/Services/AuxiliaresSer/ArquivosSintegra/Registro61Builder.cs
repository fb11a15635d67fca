/*
 * Collects thirteen values for one record, starting from Criar and set through chained Com* calls.
 * ComDataEmissao and ComConcluido set a value and return the same instance. Every other Com*
 * method first sets the value on the current instance, then returns a fresh copy made by Build.
 * After the first copying call, later calls in a chain act on the copy, so an instance held
 * earlier keeps the values it had at that point. No step checks or validates any value.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    using System;
    using System.Runtime.CompilerServices;

    public class Registro61Builder
    {
        /// <summary>
        /// Leaves every property at its default: DateTime.MinValue, false, null strings and zero
        /// numbers. Criar relies on this to start from a blank state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Registro61Builder()
        {
        }

        /// <summary>
        /// Stores each argument exactly as given. Unlike ComDataEmissao, it keeps any time-of-day
        /// in dataEmissao. Several parameters are decimals in a row, so passing arguments in the
        /// wrong order still compiles but silently swaps amounts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Registro61Builder(
            DateTime dataEmissao,
            bool concluido,
            string modelo,
            string serie,
            long numero,
            decimal valorTotal,
            decimal baseDeCalculoIcms,
            decimal valorDoIcms,
            int cfop,
            decimal isentaOuNaoTributadas,
            decimal outras,
            decimal aliquota,
            string produtoServicoEmpresaReferencia)
        {
            this.DataEmissao = dataEmissao;
            this.Concluido = concluido;
            this.Modelo = modelo;
            this.Serie = serie;
            this.Numero = numero;
            this.ValorTotal = valorTotal;
            this.BaseDeCalculoIcms = baseDeCalculoIcms;
            this.ValorDoIcms = valorDoIcms;
            this.Cfop = cfop;
            this.Aliquota = aliquota;

            this.IsentaOuNaoTributadas = isentaOuNaoTributadas;
            this.Outras = outras;
            this.ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
        }

        public virtual DateTime DataEmissao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public virtual bool Concluido { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public virtual string Modelo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public virtual string Serie { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public virtual long Numero { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public virtual decimal ValorTotal { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public virtual decimal BaseDeCalculoIcms { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public virtual decimal ValorDoIcms { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public virtual int Cfop { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public virtual decimal IsentaOuNaoTributadas { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public virtual decimal Outras { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public virtual decimal Aliquota { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public virtual string ProdutoServicoEmpresaReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro61Builder Criar()
        {
            return new Registro61Builder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComDataEmissao(DateTime dataEmissao)
        {
            // Keeps only the date part, so a value of 14:30 on some day is stored as midnight of
            // that day.
            this.DataEmissao = dataEmissao.Date;
            // Returns the same instance instead of a copy. When called after a copying Com*
            // method, it changes only the copy the caller now holds.
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComConcluido(bool concluido)
        {
            // Like ComDataEmissao, this mutates and returns the current instance, with no copy.
            this.Concluido = concluido;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComModelo(string modelo)
        {
            this.Modelo = modelo;
            // The value is written to this instance before the copy is taken, so both carry it.
            // For example, with b = Criar() and c = b.ComModelo("x"), both b and c have Modelo
            // "x". Then d = c.ComSerie("y") leaves b with a null Serie.
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComSerie(string serie)
        {
            this.Serie = serie;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComNumero(long numero)
        {
            this.Numero = numero;
            // Numero is a long and is not range-checked, so zero or a negative number is kept as
            // given.
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComValorTotal(decimal valorTotal)
        {
            this.ValorTotal = valorTotal;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComBaseDeCalculoIcms(decimal baseDeCalculoIcms)
        {
            this.BaseDeCalculoIcms = baseDeCalculoIcms;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComValorDoIcms(decimal valorDoIcms)
        {
            this.ValorDoIcms = valorDoIcms;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComCfop(int cfop)
        {
            this.Cfop = cfop;
            // Cfop is an int and is stored unchecked, so zero is kept as given.
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComIsentaOuNaoTributadas(decimal isentaOuNaoTributadas)
        {
            this.IsentaOuNaoTributadas = isentaOuNaoTributadas;
            // The value is stored as passed. No sum against ValorTotal or the other amounts is
            // checked.
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComOutras(decimal outras)
        {
            this.Outras = outras;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComAliquota(decimal aliquota)
        {
            this.Aliquota = aliquota;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro61Builder ComProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia)
        {
            this.ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            // A null or empty string is kept as given and copied into the returned instance.
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro61Builder Build()
        {
            // Copies the current values through the full constructor, so the new instance shares
            // no later changes with this one. The argument order must match the constructor's
            // parameter list, where IsentaOuNaoTributadas and Outras come before Aliquota. Because
            // Build is virtual, a subclass can override it to return its own type, and every
            // copying Com* method will then pass through that override.
            return new Registro61Builder(
                this.DataEmissao,
                this.Concluido,
                this.Modelo,
                this.Serie,
                this.Numero,
                this.ValorTotal,
                this.BaseDeCalculoIcms,
                this.ValorDoIcms,
                this.Cfop,
                this.IsentaOuNaoTributadas,
                this.Outras,
                this.Aliquota,
                this.ProdutoServicoEmpresaReferencia);
        }
    }
}
