/*
 * Backs a dialog that lets the user toggle a commission charge and a per-unit cover charge on top
 * of TotalComandaMesa, keeping Total and TotalAcrescimos in step with those choices. Instances are
 * assembled builder-style. Criar yields a bare object, and the Com methods set inputs on it and
 * return it. Build then copies those inputs into a new instance through the full constructor,
 * which alone creates the two commands and selects both charges. The commands flip the charge
 * flags, and each flip recomputes the totals through Totalizar.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class InformacaoDialogoAcrescimosDataContext : DialogoDataContext
    {
        protected InformacaoDialogoAcrescimosDataContext() { }
        protected InformacaoDialogoAcrescimosDataContext(
            string mensagem,
            decimal totalComandaMesa,
            decimal acrescimoComissao,
            decimal quantidadeCouvertArtistico,
            decimal acrescimoCouvertArtistico,
            Func<IDialogo, Task<bool>> func,
            Func<bool> verificarPermissaoOptarPorNaoSomarComissao,
            bool habilitarCliqueMouse)
            : base(mensagem, true, HorizontalAlignment.Center, true)
        {
            TotalComandaMesa = totalComandaMesa;
            AcrescimoComissao = acrescimoComissao;
            QuantidadeCouvertArtistico = quantidadeCouvertArtistico;
            AcrescimoCouvertArtistico = acrescimoCouvertArtistico;
            Func = func;
            VerificarPermissaoOptarPorNaoSomarComissao = verificarPermissaoOptarPorNaoSomarComissao;
            HabilitarCliqueMouse = habilitarCliqueMouse;

            // Commands are created only here, so an instance from Criar that has not gone through
            // Build has no commands.
            SelecionarAcrescimoComissaoCommand = new DelegateCommand<bool>(SelecionarAcrescimoComissao);
            SelecionarAcrescimoCouvertArtisticoCommand = new DelegateCommand(SelecionarAcrescimoCouvertArtistico);
            // Both selectors toggle rather than set, so with the flags starting false these calls
            // switch both charges on. The permission check is skipped here because
            // AcrescerComissao is still false when it runs.
            SelecionarAcrescimoComissao(true);
            SelecionarAcrescimoCouvertArtistico();
        }

        private void SelecionarAcrescimoComissao(bool novoValor)
        {
            // Switching the commission off requires VerificarPermissaoOptarPorNaoSomarComissao to
            // return true, while switching it on is never checked. When refused, the flag and the
            // totals stay as they were.
            if (AcrescerComissao && !VerificarPermissaoOptarPorNaoSomarComissao())
                return;

            AcrescerComissao = !AcrescerComissao;
            Totalizar();
        }

        /// <summary>
        /// Rebuilds both totals from TotalComandaMesa each time instead of adjusting them, so
        /// repeated calls for one change give the same result. Example: bill 100, commission 10,
        /// cover 15 with quantity 2, both selected, gives TotalAcrescimos 10 + 30 = 40 and Total
        /// 140. With the commission off, they are 30 and 130.
        /// </summary>
        public void Totalizar()
        {
            var total = TotalComandaMesa;
            // Zeroing first keeps repeated calls from adding the surcharges twice.
            TotalAcrescimos = 0;

            if (AcrescerComissao)
            {
                total += AcrescimoComissao;
                TotalAcrescimos += AcrescimoComissao;
            }
            if (AcrescerCouvertArtistico)
            {
                // The cover amount is multiplied by QuantidadeCouvertArtistico, so a quantity of
                // zero adds nothing even when selected.
                total += AcrescimoCouvertArtistico * QuantidadeCouvertArtistico;
                TotalAcrescimos += AcrescimoCouvertArtistico * QuantidadeCouvertArtistico;
            }
            Total = total;
        }

        private void SelecionarAcrescimoCouvertArtistico()
        {
            AcrescerCouvertArtistico = !AcrescerCouvertArtistico;
            Totalizar();
        }

        public override string Titulo { get { return "Informação"; } }

        /// <summary>
        /// Start of the builder chain; the parameterless constructor leaves the inputs, flags and
        /// commands unset.
        /// </summary>
        public static InformacaoDialogoAcrescimosDataContext Criar()
        {
            return new InformacaoDialogoAcrescimosDataContext();
        }
        public InformacaoDialogoAcrescimosDataContext ComMensagem(string mensagem)
        {
            Mensagem = mensagem;
            return this;
        }
        public InformacaoDialogoAcrescimosDataContext ComTotalComandaMesa(decimal totalComandaMesa)
        {
            TotalComandaMesa = totalComandaMesa;
            return this;
        }
        public InformacaoDialogoAcrescimosDataContext ComAcrescimoComissao(decimal acrescimoComissao)
        {
            AcrescimoComissao = acrescimoComissao;
            return this;
        }
        public InformacaoDialogoAcrescimosDataContext ComQuantidadeCouvertArtistico(decimal quantidadeCouvertArtistico)
        {
            QuantidadeCouvertArtistico = quantidadeCouvertArtistico;
            return this;
        }
        public InformacaoDialogoAcrescimosDataContext ComAcrescimoCouvertArtistico(decimal acrescimoCouvertArtistico)
        {
            AcrescimoCouvertArtistico = acrescimoCouvertArtistico;
            return this;
        }
        public InformacaoDialogoAcrescimosDataContext ComFunc(Func<IDialogo, Task<bool>> func)
        {
            Func = func;
            return this;
        }
        public InformacaoDialogoAcrescimosDataContext ComVerificarPermissaoOptarPorNaoSomarComissao(Func<bool> verificarPermissaoOptarPorNaoSomarComissao)
        {
            VerificarPermissaoOptarPorNaoSomarComissao = verificarPermissaoOptarPorNaoSomarComissao;
            return this;
        }
        public InformacaoDialogoAcrescimosDataContext ComHabilitarCliqueMouse(bool habilitarCliqueMouse)
        {
            HabilitarCliqueMouse = habilitarCliqueMouse;
            return this;
        }

        /// <summary>
        /// These setters hand Totalizar to SetProperty, tying a change of selection or quantity to
        /// a recomputation.
        /// </summary>
        public bool AcrescerComissao
        {
            get { return GetProperty(() => AcrescerComissao); }
            set { SetProperty(() => AcrescerComissao, value, Totalizar); }
        }
        public bool AcrescerCouvertArtistico
        {
            get { return GetProperty(() => AcrescerCouvertArtistico); }
            set { SetProperty(() => AcrescerCouvertArtistico, value, Totalizar); }
        }
        public decimal QuantidadeCouvertArtistico
        {
            get { return GetProperty(() => QuantidadeCouvertArtistico); }
            set { SetProperty(() => QuantidadeCouvertArtistico, value, Totalizar); }
        }
        /// <summary>
        /// Plain auto-properties, unlike those above; setting them after construction does not call
        /// Totalizar, so the totals keep their old values until it runs again.
        /// </summary>
        public decimal TotalComandaMesa { get; set; }
        public decimal AcrescimoComissao { get; set; }
        public decimal AcrescimoCouvertArtistico { get; set; }
        public Func<bool> VerificarPermissaoOptarPorNaoSomarComissao { get; set; }
        /// <summary>
        /// True only when the amount is above zero; they do not change the matching
        /// AcrescerComissao or AcrescerCouvertArtistico flag.
        /// </summary>
        public bool AcrescerCouvertArtisticoVisivel { get { return AcrescimoCouvertArtistico > 0; } }
        public bool AcrescerComissaoVisivel { get { return AcrescimoComissao > 0; } }
        public string MensagemAcrescimoComissao { get { return string.Format("[1] - Cobrar taxa de serviço de R$ {0}", HelperDecimal.FormatarCampoValor(AcrescimoComissao, 2, 0, false)); } }
        public string MensagemPrefixoAcrescimoCouvertArtistico { get { return "[2] - Cobrar"; } }
        public string MensagemSufixoAcrescimoCouvertArtistico { get { return string.Format("couvert artístico de R$ {0} cada", HelperDecimal.FormatarCampoValor(this.AcrescimoCouvertArtistico, 2, 0, false)); } }
        public decimal Total
        {
            get { return GetProperty(() => Total); }
            set { SetProperty(() => Total, value); }
        }
        /// <summary>
        /// Set only inside Totalizar, and without SetProperty, unlike Total.
        /// </summary>
        public decimal TotalAcrescimos { get; set; }
        public bool HabilitarCliqueMouse { get; set; }



        /// <summary>
        /// Belongs at the end of the chain. It returns a new, fully wired instance and leaves the
        /// builder object unchanged, passing every input on as it stands.
        /// </summary>
        public virtual InformacaoDialogoAcrescimosDataContext Build()
        {
            return new InformacaoDialogoAcrescimosDataContext(
                Mensagem,
                TotalComandaMesa,
                AcrescimoComissao,
                QuantidadeCouvertArtistico,
                AcrescimoCouvertArtistico,
                Func,
                VerificarPermissaoOptarPorNaoSomarComissao,
                HabilitarCliqueMouse);
        }

        public System.Windows.Input.ICommand SelecionarAcrescimoComissaoCommand { get; set; }
        public System.Windows.Input.ICommand SelecionarAcrescimoCouvertArtisticoCommand { get; set; }
    }
}
