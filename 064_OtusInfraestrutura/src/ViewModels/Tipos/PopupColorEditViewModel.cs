/*
 * Backs a color picker. The chosen color is the string Valor taken from a TextoDto, and ListaCores
 * offers a fixed palette of hex color strings built in the constructor. Valor is never checked
 * against the palette, so a stored color outside it stays as it is. Dto turns the choice back into
 * a TextoDto with the base title, passing Valor through ToStringEmptyWhenNull.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class PopupColorEditViewModel : TipoViewModelBase
    {
        #region Construtor

        public PopupColorEditViewModel(TextoDto dto)
            : base (dto)
        {
            // Valor is assigned before the palette exists; setting it does not depend on
            // ListaCores.
            Valor = dto.Valor;
            // Builds the palette once per instance, so every picker gets its own list object.
            CarregarListaCores();
        }

        #endregion Construtor

        #region Carregar Lista

        /// <summary>
        /// Creates a new list on each call and assigns it through the bindable ListaCores property.
        /// If it were called again, the palette would be replaced, not appended to. The order of
        /// the Add calls is the order the list holds, and so the order a bound control receives.
        /// </summary>
        private void CarregarListaCores()
        {
            ListaCores = new List<string>();

            // Each entry is '#' followed by six hex digits. There are 269 entries from here to the
            // last Add.
            ListaCores.Add("#5d40bf");
            ListaCores.Add("#61a600");
            ListaCores.Add("#015e81");
            ListaCores.Add("#3399ff");
            ListaCores.Add("#d34c1d");
            // This entry is in upper case while the others are in lower case. Code that looks a
            // color up here by ordinal string equality would therefore not match "#4a4a4a" to it;
            // such comparisons must ignore case.
            ListaCores.Add("#4A4A4A");
            ListaCores.Add("#8c1186");
            ListaCores.Add("#6dccda");
            ListaCores.Add("#cdcc5d");
            ListaCores.Add("#ed97ca");
            ListaCores.Add("#a8786e");
            ListaCores.Add("#ad8bc9");
            ListaCores.Add("#ed665d");
            ListaCores.Add("#67bf5c");
            ListaCores.Add("#ff9e4a");
            ListaCores.Add("#729ece");
            ListaCores.Add("#9edae5");
            ListaCores.Add("#17becf");
            ListaCores.Add("#dbdb8d");
            ListaCores.Add("#c7c7c7");
            ListaCores.Add("#7f7f7f");
            ListaCores.Add("#f7b6d2");
            ListaCores.Add("#e377c2");
            ListaCores.Add("#c49c94");
            ListaCores.Add("#8c564b");
            ListaCores.Add("#c5b0d5");
            ListaCores.Add("#9467bd");
            ListaCores.Add("#ff9896");
            ListaCores.Add("#d62728");
            ListaCores.Add("#98df8a");
            ListaCores.Add("#2ca02c");
            ListaCores.Add("#ffbb78");
            ListaCores.Add("#aec7e8");
            ListaCores.Add("#1f77b4");
            ListaCores.Add("#8f8782");
            ListaCores.Add("#414451");
            ListaCores.Add("#a5acaf");
            ListaCores.Add("#60636a");
            ListaCores.Add("#cfcfcf");
            ListaCores.Add("#ffbc79");
            ListaCores.Add("#a2c8ec");
            ListaCores.Add("#898989");
            ListaCores.Add("#c85200");
            ListaCores.Add("#5f9ed1");
            ListaCores.Add("#595959");
            ListaCores.Add("#ababab");
            ListaCores.Add("#ff800e");
            ListaCores.Add("#006ba4");
            ListaCores.Add("#9fcd99");
            ListaCores.Add("#ffdd71");
            ListaCores.Add("#f26c64");
            ListaCores.Add("#69b764");
            ListaCores.Add("#ffc156");
            ListaCores.Add("#d82526");
            ListaCores.Add("#309343");
            ListaCores.Add("#dba13a");
            ListaCores.Add("#b10318");
            ListaCores.Add("#d7d5c5");
            ListaCores.Add("#94917b");
            ListaCores.Add("#dbd4c5");
            ListaCores.Add("#8b7c6e");
            ListaCores.Add("#d098ee");
            ListaCores.Add("#ab6ad5");
            ListaCores.Add("#d898ba");
            ListaCores.Add("#995688");
            ListaCores.Add("#b4b19b");
            ListaCores.Add("#5f5a41");
            ListaCores.Add("#ffc0da");
            ListaCores.Add("#dc5fbd");
            ListaCores.Add("#a699e8");
            ListaCores.Add("#7b66d2");
            ListaCores.Add("#ccc94d");
            ListaCores.Add("#82853b");
            ListaCores.Add("#86b4a9");
            ListaCores.Add("#39737c");
            ListaCores.Add("#ffd94a");
            ListaCores.Add("#b85a0d");
            ListaCores.Add("#98d9e4");
            ListaCores.Add("#3cb7cc");
            ListaCores.Add("#ffb977");
            // "#ff7f0f" here and "#ff7f0e" further down differ only in their last digit, so both
            // show as separate palette entries.
            ListaCores.Add("#ff7f0f");
            ListaCores.Add("#acd98d");
            ListaCores.Add("#32a251");
            ListaCores.Add("#ea6b73");
            ListaCores.Add("#f4737a");
            ListaCores.Add("#bd0a36");
            ListaCores.Add("#ddc9b4");
            ListaCores.Add("#ac8763");
            ListaCores.Add("#b5dffd");
            ListaCores.Add("#6ba3d6");
            ListaCores.Add("#e9c39b");
            ListaCores.Add("#ac613c");
            ListaCores.Add("#ffb6b0");
            ListaCores.Add("#f02720");
            ListaCores.Add("#b5c8e2");
            ListaCores.Add("#2c69b0");
            ListaCores.Add("#6f63bb");
            ListaCores.Add("#8a60b0");
            ListaCores.Add("#ba43b4");
            ListaCores.Add("#c7519c");
            ListaCores.Add("#d63a3a");
            // Kept as its own entry beside the near-identical one above; removing either changes
            // the palette's count and the positions of everything after it.
            ListaCores.Add("#ff7f0e");
            ListaCores.Add("#ffaa0e");
            ListaCores.Add("#ffbf50");
            ListaCores.Add("#bcbd22");
            ListaCores.Add("#78a641");
            ListaCores.Add("#2ca030");
            ListaCores.Add("#12a2a8");
            ListaCores.Add("#1f83b4");
            ListaCores.Add("#1a7232");
            ListaCores.Add("#27823b");
            ListaCores.Add("#339444");
            ListaCores.Add("#69a761");
            ListaCores.Add("#94bb83");
            ListaCores.Add("#bccfb4");
            ListaCores.Add("#1e1e1e");
            ListaCores.Add("#282828");
            ListaCores.Add("#333333");
            ListaCores.Add("#3f3f3f");
            ListaCores.Add("#4b4b4b");
            ListaCores.Add("#585858");
            ListaCores.Add("#666666");
            ListaCores.Add("#747474");
            ListaCores.Add("#838383");
            ListaCores.Add("#929292");
            ListaCores.Add("#a2a2a2");
            ListaCores.Add("#b2b2b2");
            ListaCores.Add("#c3c3c3");
            ListaCores.Add("#26456e");
            ListaCores.Add("#1c5998");
            ListaCores.Add("#1c73b1");
            ListaCores.Add("#3a87b7");
            ListaCores.Add("#67add4");
            ListaCores.Add("#7bc8e2");
            ListaCores.Add("#b4d4da");
            ListaCores.Add("#9c0824");
            ListaCores.Add("#b10c1d");
            ListaCores.Add("#c21417");
            ListaCores.Add("#cf1719");
            ListaCores.Add("#d8392c");
            ListaCores.Add("#e35745");
            ListaCores.Add("#f57667");
            ListaCores.Add("#f89a90");
            ListaCores.Add("#eac0bd");
            ListaCores.Add("#7b3014");
            ListaCores.Add("#a33202");
            ListaCores.Add("#d74401");
            ListaCores.Add("#f06511");
            ListaCores.Add("#fd8938");
            ListaCores.Add("#fdab67");
            ListaCores.Add("#f0c294");
            ListaCores.Add("#bd1100");
            ListaCores.Add("#c92b14");
            ListaCores.Add("#d43e25");
            ListaCores.Add("#e04e35");
            ListaCores.Add("#ea5e45");
            ListaCores.Add("#f46b55");
            ListaCores.Add("#fd7864");
            ListaCores.Add("#fe8b7a");
            ListaCores.Add("#fd9c8f");
            ListaCores.Add("#fbb3ab");
            ListaCores.Add("#f5cac7");
            ListaCores.Add("#3c8200");
            ListaCores.Add("#4a8c1c");
            ListaCores.Add("#569735");
            ListaCores.Add("#60a24d");
            ListaCores.Add("#6cae59");
            ListaCores.Add("#7abc5f");
            ListaCores.Add("#8ac765");
            ListaCores.Add("#9ad26d");
            ListaCores.Add("#acdc7a");
            ListaCores.Add("#c3e394");
            ListaCores.Add("#dbe8b4");
            ListaCores.Add("#bb5137");
            ListaCores.Add("#bb6348");
            ListaCores.Add("#bb7359");
            ListaCores.Add("#c08262");
            ListaCores.Add("#cc8f63");
            ListaCores.Add("#d89c63");
            ListaCores.Add("#e4aa63");
            ListaCores.Add("#f0b763");
            ListaCores.Add("#f7c577");
            ListaCores.Add("#f6d29c");
            ListaCores.Add("#f3e0c2");
            ListaCores.Add("#1e7735");
            ListaCores.Add("#2f8e41");
            ListaCores.Add("#a2c18f");
            ListaCores.Add("#cacaca");
            ListaCores.Add("#fc8375");
            ListaCores.Add("#df513f");
            ListaCores.Add("#d11719");
            ListaCores.Add("#bd1316");
            ListaCores.Add("#383838");
            ListaCores.Add("#565656");
            ListaCores.Add("#777777");
            ListaCores.Add("#9b9b9b");
            ListaCores.Add("#559633");
            ListaCores.Add("#5ea049");
            ListaCores.Add("#69aa56");
            ListaCores.Add("#75b65d");
            ListaCores.Add("#82c162");
            ListaCores.Add("#90cb68");
            ListaCores.Add("#a0d571");
            ListaCores.Add("#b1de7f");
            ListaCores.Add("#c7e298");
            ListaCores.Add("#e9dabe");
            ListaCores.Add("#fca294");
            ListaCores.Add("#fe8e7e");
            ListaCores.Add("#fd7e6b");
            ListaCores.Add("#f7705b");
            ListaCores.Add("#ef654d");
            ListaCores.Add("#e6583e");
            ListaCores.Add("#dc4930");
            ListaCores.Add("#d23a21");
            ListaCores.Add("#c82912");
            ListaCores.Add("#09622a");
            ListaCores.Add("#297839");
            ListaCores.Add("#428f49");
            ListaCores.Add("#74af72");
            ListaCores.Add("#b9d7b7");
            ListaCores.Add("#fcb4a5");
            ListaCores.Add("#e86753");
            ListaCores.Add("#cc312b");
            ListaCores.Add("#b41f27");
            ListaCores.Add("#393939");
            ListaCores.Add("#575757");
            ListaCores.Add("#bfbfbf");
            ListaCores.Add("#2e5f8a");
            ListaCores.Add("#3679a8");
            ListaCores.Add("#6a9ec5");
            ListaCores.Add("#b7cde2");
            ListaCores.Add("#ffc2a1");
            ListaCores.Add("#fb8547");
            ListaCores.Add("#d85a13");
            ListaCores.Add("#a84415");
            ListaCores.Add("#c6c6c6");
            ListaCores.Add("#d1d1d1");
            ListaCores.Add("#dddddd");
            ListaCores.Add("#e8e8e8");
            ListaCores.Add("#f3f3f3");
            ListaCores.Add("#fff0f0");
            ListaCores.Add("#ffe0e1");
            ListaCores.Add("#ffd1d3");
            ListaCores.Add("#ffc2c5");
            ListaCores.Add("#c4d8f3");
            ListaCores.Add("#d0e0f6");
            ListaCores.Add("#dce8f8");
            ListaCores.Add("#e8effa");
            ListaCores.Add("#f3f7fd");
            ListaCores.Add("#fff5eb");
            ListaCores.Add("#ffead8");
            ListaCores.Add("#ffe0c5");
            ListaCores.Add("#ffd6b1");
            ListaCores.Add("#ffcc9e");
            ListaCores.Add("#b7e6a7");
            ListaCores.Add("#c6ebb8");
            ListaCores.Add("#d5f0ca");
            ListaCores.Add("#e3f5db");
            ListaCores.Add("#f1faed");
            ListaCores.Add("#ffb2b6");
            ListaCores.Add("#c1e6b4");
            ListaCores.Add("#cae6c0");
            ListaCores.Add("#d4e6cc");
            ListaCores.Add("#dde6d9");
            ListaCores.Add("#e5e5e5");
            ListaCores.Add("#ecdbdc");
            ListaCores.Add("#f2d1d2");
            ListaCores.Add("#f8c7c9");
            // Last entry. A color added after this line appears at the end of the palette; one
            // inserted elsewhere shifts the positions of the entries that follow it.
            ListaCores.Add("#fcbdc0");
        }

        #endregion Carregar Lista

        /// <summary>
        /// A plain string with no format check; whatever the DTO held, including null, becomes the
        /// current color.
        /// </summary>
        public string Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        /// <summary>
        /// Exposed as IList, so callers can add or remove colors after construction. Such changes
        /// to the same list object do not go through SetProperty.
        /// </summary>
        public IList<string> ListaCores
        {
            get { return GetProperty(() => ListaCores); }
            set { SetProperty(() => ListaCores, value); }
        }

        #region Conversões

        public TextoDto Dto
        {
            get
            {
                // A fresh DTO on each read, so the caller gets a snapshot of the current color and
                // title.
                return new TextoDto
                {
                    Titulo = this.Titulo,
                    Valor = Valor.ToStringEmptyWhenNull()
                };
            }
        }

        #endregion Conversões
    }
}
