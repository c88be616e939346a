namespace RaltaRo;

/// <summary>
/// The stylesheet inlined into every Markdown preview page.
/// </summary>
public static class MarkDownStyles
{
    public static string CSS()
    {
        // The raw literal drops the indentation of its closing quotes, so each rule starts at
        // column zero. The pre code rule removes the inline code shading inside blocks, so code is
        // not boxed twice.
        return """
            body { font-family: 'Segoe UI', Arial, sans-serif; font-size: 15px; line-height: 1.5; color: #222; margin: 16px; }
            h1, h2, h3, h4, h5, h6 { margin: 1em 0 0.5em; font-weight: 600; }
            h1 { font-size: 2em; border-bottom: 1px solid #ddd; }
            h2 { font-size: 1.5em; border-bottom: 1px solid #ddd; }
            code { font-family: Consolas, monospace; background: #f3f3f3; padding: 1px 4px; border-radius: 3px; }
            pre { font-family: Consolas, monospace; background: #f6f8fa; padding: 10px; border-radius: 4px; overflow: auto; }
            pre code { background: none; padding: 0; }
            table { border-collapse: collapse; }
            th, td { border: 1px solid #ccc; padding: 4px 8px; }
            th { background: #f3f3f3; }
            blockquote { margin: 0; padding: 0 1em; color: #666; border-left: 4px solid #ddd; }
            """;
    }
}
